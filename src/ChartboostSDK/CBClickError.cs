/*
 * Lists the kinds of click failure, numbered from zero upward.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3
	}
}

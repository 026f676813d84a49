// Stand-in for the Unibill billing plug-in: the outcome of initialising and the kind of error it
// may list.
namespace Unibill.Impl
{
	public enum UnibillState
	{
		SUCCESS,
		SUCCESS_WITH_ERRORS,
		CRITICAL_ERROR
	}

	// Unibiller.Errors lists none here, so the enum has no members to name.
	public enum UnibillError
	{
	}
}

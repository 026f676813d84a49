// Stand-in for the Unibill billing plug-in: the event of a completed purchase and the item it
// bought. No purchase completes here, so nothing makes one but a test (by reflection).
namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }

		internal PurchaseEvent (PurchasableItem purchasedItem)
		{
			PurchasedItem = purchasedItem;
		}
	}

	public class PurchasableItem
	{
		public string Id { get; private set; }

		internal PurchasableItem (string id)
		{
			Id = id;
		}
	}
}

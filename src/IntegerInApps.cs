// the store's skus, in the order of its items: no ads, all trucks, all trucks and levels
public class IntegerInApps {
	public static readonly IntegerInApps Instance = new IntegerInApps();
	/// <summary>
	/// Tests expect lock n + 1 to buy allSkus[n], so keep this order.
	/// </summary>
	public string[] allSkus = { "com.norvatec.roaddriver3duphill.noads", "com.norvatec.roaddriver3duphill.unlockalltrucks", "com.norvatec.roaddriver3duphill.unlockalltrucksandlevels" };
}

using System.Linq;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests : ScreenTest {
	static readonly string[] Trucks = { gameEnum.Truck2UnLocked, gameEnum.Truck3UnLocked, gameEnum.Truck4UnLocked, gameEnum.Truck5UnLocked, gameEnum.Truck6UnLocked, gameEnum.Truck7UnLocked };
	static string[] Skus { get { return IntegerInApps.Instance.allSkus; } }

	static string Owned() {
		return string.Join(" ", new[] {
			PlayerPrefs.GetString(gameEnum.NoAds) == "true" ? "noads" : null,
			Trucks.All(truck => PlayerPrefs.GetString(truck) == "true") ? "trucks" : null,
			PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) >= 15 ? "levels" : null }.Where(item => item != null));
	}

	static string Hidden() {
		return string.Join(" ", new[] { "lock1", "lock2", "lock3" }.Where(name => !Scenes.objects[name].activeInHierarchy));
	}

	[Theory]
	[InlineData("noads", "lock1")]
	[InlineData("trucks", "lock2")]
	[InlineData("trucks levels", "lock2 lock3")]
	public void OpeningHidesTheLockOfEachItemOwned(string owned, string hidden) {
		if (owned == "noads") PlayerPrefs.SetString(gameEnum.NoAds, "true");
		else foreach (string truck in Trucks) PlayerPrefs.SetString(truck, "true");
		if (owned.EndsWith("levels")) PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 15);
		Scenes.OpenStore();
		Scenes.Play();
		Assert.Equal(hidden, Hidden());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void ALockAsksToBuyItsOwnSku(int item) {
		Scenes.OpenStore();
		Scenes.Play();
		string output = Output(() => Scenes.Click("lock" + (item + 1)));
		// Exactly one purchase must be asked, with the sku at the lock's index minus one, so lock1
		// asks Skus[0].
		Assert.Equal(new[] { Skus[item] }, Regex.Matches(output, @"purchaseProduct: (\S+)").Select(match => match.Groups[1].Value));
	}

	[Fact]
	public void AHiddenLockBuysNothing() {
		PlayerPrefs.SetString(gameEnum.NoAds, "true");
		Scenes.OpenStore();
		Scenes.Play();
		// An empty output means no purchase request and no other log on that click.
		Assert.Equal("", Output(() => Scenes.Click("lock1")));
	}

	[Theory]
	[InlineData(0, "noads", "lock1")]
	[InlineData(1, "trucks", "lock2")]
	[InlineData(2, "trucks levels", "lock2 lock3")]
	public void APaidPurchaseUnlocksWhatItSoldAndHidesItsLock(int item, string owned, string hidden) {
		GoogleIAB.paidSkus.Add(Skus[item]);
		Scenes.OpenStore();
		Scenes.Play();
		Scenes.Click("lock" + (item + 1));
		Assert.Equal(owned, Owned());
		Assert.Equal(hidden, Hidden());
	}

	[Fact]
	public void AnUnpaidPurchaseRestoresWhatIsPaidAndNothingElse() {
		GoogleIAB.paidSkus.Add(Skus[1]);
		Scenes.OpenStore();
		Scenes.Play();
		// lock1's sku is unpaid so its purchase fails; trucks must still end owned from the paid
		// second sku, and no ads must stay unowned.
		Scenes.Click("lock1");
		Assert.Equal("trucks", Owned());
		Assert.Equal("lock2", Hidden());
	}
}

/*
 * Drives the garage through Game commands and checks that buying a car, a paint, a wheel and a
 * decal takes money, changes the car shown and marks each item owned in that car's save.
 */
using UnityEngine;
using Xunit;

public class GarageTests : Session
{
	[Fact]
	public void LockedCarShowsPriceAndIsOwnedOnceBought()
	{
		Do("MnMainMenu.GarageButton", "GaragePoint.SwapBody 1");
		Assert.Equal("3000", Text("Price"));
		Assert.True(On("BuyButton") && On("PriceTag"));
		Assert.False(On("SelectButton"));
		Do("GarageRoot.BuyButtonClick");
		// The fresh player's $5000 less the 3000 price leaves $2000, and the bought car becomes
		// the last car chosen.
		Assert.Equal("$2000", Text("Money"));
		Assert.True(((AssetCarSave)MnAssets.ins.carSaves.GetByID(1)).owned);
		Assert.Equal(1, Save.lastCar);
		Assert.True(On("SelectButton"));
		// Car 2 costs more than the $2000 left, so the purchase is refused and neither money nor
		// ownership changes.
		Do("GaragePoint.SwapBody 2", "GarageRoot.BuyButtonClick");
		Assert.Equal("Not enough cash!", Text("PopupText"));
		Assert.Equal(2000, Save.money);
		Assert.False(((AssetCarSave)MnAssets.ins.carSaves.GetByID(2)).owned);
	}

	[Fact]
	public void BoughtPaintWheelAndDecalGoOnTheCarAndItsSave()
	{
		Do("MnMainMenu.GarageButton", "GarageRoot.SetColorPanel", "ColorButton#2.Select", "GarageRoot.BuyButtonClick",
			"GarageRoot.SetWheelPanel", "WheelButton#2.Select", "GarageRoot.BuyButtonClick",
			"GarageRoot.SetDecalPanel", "DecalButton#3.Select", "GarageRoot.BuyButtonClick", "GarageRoot.BuyButtonClick");
		// The three buys and the repeated click on the already bought decal leave $3500, which is
		// $1500 below the starting $5000.
		Assert.Equal("$3500", Text("Money"));
		BuilderAll car = GaragePoint.ins.builderAll;
		Assert.Equal(Color.red, car.paints[0]);
		Assert.Equal(Color.red, car.builderPaints[0].renderers[0].materials[0].color);
		Assert.Equal(1, car.parts[1]);
		Assert.All(car.builderParts[1].points, p => Assert.StartsWith("Alloy", p.GetChild(0).name));
		Assert.Equal(2, car.decal);
		Assert.Equal(1, car.builderDecal.body.uv1RectangleIndex);
		Assert.True(car.builderDecal.body.gameObject.activeSelf);
		AssetCarSave save = new AssetCarSave();
		save.Load();
		// The number after # is one higher than the stored index: ColorButton#2 and WheelButton#2
		// give 1, and DecalButton#3 gives 2.
		Assert.Equal(new byte[] { 1, 1, 2 }, new[] { save.lastColor, save.lastWheel, save.lastDecal });
		Assert.True(save.paints[1] && save.wheels[1] && save.decals[2]);
	}
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeliveryTests : Scene
{
    [Fact]
    public void ADeliveryShowsTheOrderAndCreditsItsCash ()
    {
        var game = new Gameplay (cash: "1000");
        game.StartCollecting ();
        game.Tap (3);
        game.pumpkinTask.SetActive (false);
        Engine.Frame ();
        Engine.Frame ();
        game.controls.OnOk ();

        game.dropOff.SendMessage ("OnTriggerEnter", game.Pickup);
        Assert.Equal ("PumpkinOrder", Sprite (game.orderBar));
        Assert.True (game.Truck.GetComponent<Rigidbody> ().isKinematic);
        Assert.False (game.dropOff.activeSelf);

        game.controls.OnOrderBar ();
        Assert.Equal ("1300", PlayerPrefs.GetString ("Cash"));
        Assert.Equal ("300", Text (game.deliveredCash));
        Assert.Equal ("1300", Text (game.cashBar));

        game.controls.OnCashCollection ();
        Assert.False (game.deliveredCash.activeSelf);
        Assert.True (game.rays.activeSelf && game.rays.GetComponent<Image> ().enabled);
        Assert.Contains ("PlayOneShot rays on VehicleCamera", Engine.records);
    }

    [Theory]
    [InlineData ("Refuel", "0")]
    [InlineData ("Repair", "-1250")]
    public void RefuelAndRepairChargeTheCash (string dropOff, string cash)
    {
        var game = new Gameplay (cash: "1000");
        game.StartCollecting ();
        game.pumpkinTask.SetActive (false);
        Engine.Frame ();
        game.controls.OnContinue ();
        game.dropOff.tag = dropOff;
        game.dropOff.SendMessage ("OnTriggerEnter", game.Pickup);
        Assert.Equal (dropOff, Sprite (game.orderBar));
        game.controls.OnOrderBar ();
        Assert.Equal (cash, PlayerPrefs.GetString ("Cash"));
    }
}

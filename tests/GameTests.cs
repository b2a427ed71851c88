// Each test builds its scene as the start does, plays it through the stand-in's frames, trigger
// messages and button calls, and reads the result from the game's objects.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.requestedScene = null;
    }

    static void Frame() => Scenes.Run(Scenes.frameTime);

    [Fact]
    public void GarageOpensWithSeededCashAndKeepsItLater()
    {
        var garage = Scenes.Garage();
        Frame();
        Assert.Equal("300", garage.Total_Cash.text);
        Assert.Equal(300, PlayerPrefs.GetInt("Bus Selection Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyBus_0"));
        Assert.Equal(garage.camera_Position1.position, garage.iscamera.transform.position);
        Assert.False(BusSelection.is_level);

        PlayerPrefs.SetInt("Bus Selection Cash", 450);
        garage = Scenes.Garage();
        Frame();
        Assert.Equal("450", garage.Total_Cash.text);
    }
}

using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void TaggedValuesReplaceInsideTheirTagPrependMissingOnesAndSurviveAReload()
    {
        Play.Start();
        string key = PlayerPrefsController.KeyPrefsModifKart[0];
        PlayerPrefsController.SaveModificationKart_engine(key, "107");
        PlayerPrefsController.SaveModificationKart_mass(key, "188");
        PlayerPrefsController.SaveModificationKart_engine(key, "119");
        Assert.Equal("<mass>188</mass><engine>119</engine>", PlayerPrefs.GetString(key));

        Play.Restart();
        Assert.Equal(119f, PlayerPrefsController.GetModifEngine(key));
        Assert.Equal(188f, PlayerPrefsController.GetModifMass(key));
        Assert.Equal(-1f, PlayerPrefsController.GetModifBoost(key));
    }

    [Fact]
    public void StringRGBAtoCOLORReadsBothDecimalMarksAndTheEmptyString()
    {
        Play.Start();
        var control = new GameObject("select").AddComponent<MenuSelectControl>();
        var colour = new Color(1f, 0.5f, 0f, 1f);
        Assert.Equal(colour, control.StringRGBAtoCOLOR(colour.ToString()));
        Assert.Equal(Color.white, control.StringRGBAtoCOLOR(string.Empty));

        CultureInfo before = Thread.CurrentThread.CurrentCulture;
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        Thread.CurrentThread.CurrentCulture = comma;
        try
        {
            Assert.Equal("RGBA(1,000, 0,500, 0,000, 1,000)", colour.ToString());
            Assert.Equal(colour, control.StringRGBAtoCOLOR(colour.ToString()));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = before;
        }
    }
}

using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, with settings kept in a folder of its own.</summary>
public class JobTests
{
    public JobTests()
    {
        Engine.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    [Fact]
    public void PlayerPrefsManagerKeepsNameAndReviewFlagOnDisk()
    {
        var prefs = new GameObject("PlayerPrefsManager").AddComponent<PlayerPrefsManager>();
        Assert.Equal("username", prefs.LoadUserName());
        Assert.Equal(0, prefs.LoadUserReviewFlag());
        prefs.SaveUserName("tama");
        prefs.SaveUserReviewFlag(1);

        Engine.Clear();
        prefs = new GameObject("PlayerPrefsManager").AddComponent<PlayerPrefsManager>();
        Assert.Equal("tama", prefs.LoadUserName());
        Assert.Equal(1, prefs.LoadUserReviewFlag());
    }

    [Fact]
    public void CurrencyIsWrittenInUnitsLeavingOutEmptyGroups()
    {
        var currency = new GameObject("CurrencyManager").AddComponent<CurrencyManager>();
        Assert.Equal("1234億5678万9012円", currency.GetCurrencyIntoStringForKansuji(123456789012));
        Assert.Equal("1000億円", currency.GetCurrencyIntoStringForKansuji(100000000000));
        Assert.Equal("1兆円", currency.GetCurrencyIntoStringForKansuji(1000000000000));
        Assert.Equal("0円", currency.GetCurrencyIntoStringForKansuji(0));
    }
}

/*
 * Writes two bullet-data JSON assets under one label and checks that AddressablesManager loads
 * both as BulletData objects, named after their files and with the JSON's fields set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using Xunit;

public class AssetLoadingTests
{
    [Fact]
    public void AddressablesManager_loads_every_asset_of_a_label_in_its_coroutines()
    {
        using var engine = new Engine();
        engine.WriteAsset("Battle/LibBulletData/Arrow", "{\"speedBullet\": 4.5, \"prefixNameSprite\": \"arrow_\"}");
        engine.WriteAsset("Battle/LibBulletData/Stone", "{\"speedBullet\": 2, \"isLooping\": true}");
        var manager = new GameObject("Assets").AddComponent<AddressablesManager>();
        manager.INIT();

        List<BulletData> loaded = null;
        manager.LoadAssetsAsync<BulletData>("Battle/LibBulletData/", typeof(BulletData),
            (status, result, label) => { if (status == AsyncOperationStatus.Succeeded) loaded = result as List<BulletData>; });
        // The request is counted at once but nothing is delivered yet. The results arrive only
        // while the player loop runs the manager's coroutines, and loaded stays null unless the
        // callback reports Succeeded.
        Assert.Equal(1, manager.loadProcessCount);
        Assert.Null(loaded);

        PlayerLoop.Run(10);

        Assert.NotNull(loaded);
        Assert.Equal(2, loaded.Count);
        var arrow = loaded.Find(b => b.name == "Arrow");
        Assert.Equal(4.5f, arrow.speedBullet);
        Assert.Equal("arrow_", arrow.prefixNameSprite);
        Assert.True(loaded.Find(b => b.name == "Stone").isLooping);
    }
}

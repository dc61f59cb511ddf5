/*
 * Checks that four record types fill their fields from a dictionary keyed by field name,
 * converting each value to the field's type, and that a null dictionary leaves every field at its
 * default.
 */
using System.Collections.Generic;
using common;
using Xunit;

/// <summary>Data records filled from a dictionary by field name.</summary>
public class DataRecordTests
{
    [Fact]
    public void FieldsAreFilledByNameWithConvertedValues()
    {
        // The values come in other types than the fields: "8080" becomes 8080, the long 1 becomes
        // 1, 3.0 becomes 3, the int 2 becomes "2" and "1.5" becomes 1.5f; the key "other" matches
        // no field and is skipped.
        ConfigData config = new ConfigData(new Dictionary<string, object> { { "userServerIP", "10.0.0.1" }, { "userServerPort", "8080" }, { "isLocalData", 1L }, { "other", "x" } });
        DictionaryData dictionary = new DictionaryData(new Dictionary<string, object> { { "id", "7" }, { "str", 5 } });
        ServerArea area = new ServerArea(new Dictionary<string, object> { { "severId", 3.0 }, { "representId", "4" } });
        ShopData shop = new ShopData(new Dictionary<string, object> { { "id", 2 }, { "money", "1.5" } });

        // No "version" key is given, so that field keeps its empty-string default.
        Assert.Equal(("10.0.0.1", 8080, 1, string.Empty), (config.userServerIP, config.userServerPort, config.isLocalData, config.version));
        Assert.Equal((7, "5"), (dictionary.id, dictionary.str));
        Assert.Equal((3, 4), (area.severId, area.representId));
        Assert.Equal(("2", 1.5f), (shop.id, shop.money));
    }

    [Fact]
    public void NullDictionaryLeavesDefaults()
    {
        ConfigData config = new ConfigData(null);
        Assert.Equal((string.Empty, 0, string.Empty), (config.userServerIP, config.userServerPort, config.version));
        Assert.Equal((0, null), (new DictionaryData(null).id, new DictionaryData(null).str));
        Assert.Equal(0, new ServerArea(null).severId);
        Assert.Equal((null, 0f), (new ShopData(null).id, new ShopData(null).money));
    }
}

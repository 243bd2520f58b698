/*
 * Each test turns CSV text into UTF-8 bytes, has CSVManager fill a sorted dictionary of cells,
 * then parses that with a CSVObject into nested ICSVTable views whose keys, value counts and typed
 * values it asserts. The Parse helper keeps this load-then-parse order, since CSVObject parses
 * only the cells LoadCSV filled. One test changes the thread's culture and restores it in a
 * finally block, so later tests run under the earlier culture.
 */
using System.Collections.Generic;
using System.Text;
using Brimedor.CSV;
using TrollsModel.Rules;
using Xunit;

// A rule spreadsheet read by CSVManager and parsed by CSVObject into tables.
public class CSVTests
{
    private static ICSVTable Parse(string text)
    {
        var rows = new SortedDictionary<int, SortedDictionary<int, string>>();
        // LoadCSV reports whether it filled the dictionary; the assert stops the test here instead
        // of parsing an empty one.
        Assert.True(CSVManager.Instance.LoadCSV(Encoding.UTF8.GetBytes(text), rows));
        return new CSVObject("CampaignRules", 0, 0).Parse(rows);
    }

    [Fact]
    public void ExportTablesHoldTheKeysAndValuesOfTheText()
    {
        // One sheet covers each case asserted below: a leading # line, an empty row, a quoted cell
        // holding a comma, doubled quotes around a line break, percentages, True and 0, NULL, and
        // rows of differing width.
        var sheet = Parse(
            "# Campaign sheet, \"exported\"\r\n" +
            "Export,Trollheim,,\r\n" +
            "Order,3,,\r\n" +
            ",,,\r\n" +
            "Grass.Levels,1,2,\r\n" +
            "Grass.Templates,\"Forest,Swamp\",Hills,\r\n" +
            "Grass.Weight,20%,50%,\r\n" +
            "Grass.Tutorial,True,0,\r\n" +
            "Grass.Type,League,NULL,\r\n" +
            "Grass.Story,\"Say \"\"hi\"\"\nagain\",,\r\n" +
            "Export,Jotunheim\r\n" +
            "Order,4\r\n");

        // Each Export row opens a table named by its next cell, and the rows up to the next Export
        // fill it, as the Order values 3 and 4 show.
        Assert.Equal(new[] { "Trollheim", "Jotunheim" }, sheet.TableKeys());
        var campaign = sheet.Table("Trollheim");
        Assert.Equal(3, campaign.Value<int>("Order"));
        // The dotted key stays whole on the campaign table and also yields a sub-table "Grass"
        // whose keys lack the prefix.
        Assert.Equal(new[] { "Grass" }, campaign.TableKeys());
        Assert.Equal(2, campaign.ValueCount("Grass.Levels"));
        Assert.Equal(2, campaign.Value<int>("Grass.Levels", 1));

        var levels = campaign.Table("Grass");
        // The quoted "Forest,Swamp" is one cell, which Values splits at the comma.
        Assert.Equal(new List<string> { "Forest", "Swamp" }, levels.Values<string>("Templates", 0));
        Assert.Equal("Hills", levels.Value<string>("Templates", 1));
        // 20% reads as 0.2, compared to five decimal places.
        Assert.Equal(0.2f, levels.Value<float>("Weight", 0), 5);
        Assert.True(levels.Value<bool>("Tutorial", 0));
        Assert.False(levels.Value<bool>("Tutorial", 1));
        Assert.Equal(LevelType.League, levels.Value<LevelType>("Type", 0));
        // The NULL cell gives LevelType.Campaign.
        Assert.Equal(LevelType.Campaign, levels.Value<LevelType>("Type", 1));
        Assert.Equal("Say \"hi\"\nagain", levels.Value<string>("Story", 0));
        Assert.Equal(4, sheet.Table("Jotunheim").Value<int>("Order"));
    }

    [Fact]
    public void ASheetWithoutExportRowsIsOneTable()
    {
        var sheet = Parse("Order,3\nGrass.Levels,1,2\n");

        // Without Export rows there is a single table, whose key the test takes from TableKeys.
        var table = sheet.Table(Assert.Single(sheet.TableKeys()));
        Assert.Equal(3, table.Value<int>("Order"));
        Assert.Equal(2, table.Value<int>("Grass.Levels", 1));
    }

    [Fact]
    public void AMissingKeyOnTheTopTableCountsNoValuesAndLaterEntriesAreFound()
    {
        var sheet = Parse("Order,3\nGrass.Levels,1,2,5\n");

        Assert.Equal(0, sheet.ValueCount("Missing"));
        var table = (CSVTable)sheet.Table(Assert.Single(sheet.TableKeys()));
        // In "1,2,5" the value 5 sits at index 2.
        Assert.Equal(2, table.IndexOfValue("Grass.Levels", 5));
    }

    [Fact]
    public void DecimalsReadTheSameWhereTheCultureUsesADecimalComma()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma; 1.5 and 20% must still read as 1.5 and 0.2.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var sheet = Parse("Grass.Weight,1.5,20%\n");
            var table = sheet.Table(Assert.Single(sheet.TableKeys()));
            Assert.Equal(1.5f, table.Value<float>("Grass.Weight", 0), 5);
            Assert.Equal(0.2f, table.Value<float>("Grass.Weight", 1), 5);
        }
        finally
        {
            // Restoring here keeps a failed assert from leaving de-DE in place.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void EmptyBytesOrNoDictionaryToFillAreNoSheet()
    {
        var rows = new SortedDictionary<int, SortedDictionary<int, string>>();
        Assert.False(CSVManager.Instance.LoadCSV(new byte[0], rows));
        // Readable text still gives false when there is no dictionary to fill.
        Assert.False(CSVManager.Instance.LoadCSV(Encoding.UTF8.GetBytes("Export,Trollheim\r\n"), null));
    }
}

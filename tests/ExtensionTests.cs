/*
 * Tests the list extensions: Inport from a JSON string, a JObject or a DataRow onto
 * Structure.Standard, Export back to a JObject, ToListArray and Clone. Keys that are missing keep
 * the schema's default, which the assertions show is null for some entries and an empty string for
 * others. In the DataRow import, one field with malformed text is skipped while the other columns
 * still load.
 */
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Common.Complex.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void InportFromJsonOrJObjectFillsEveryKindOfEntryAndExportGivesItBack()
        {
            var export = Structure.Standard.Inport(ComplexerTests.Record).Export();
            Assert.Equal("Tides", (string)export["title"]);
            Assert.Equal("ann@example.org", (string)export["author_Json"][0]["email"]);
            Assert.Equal("Bo", (string)export["author_Json"][1]["author"]);
            Assert.Equal("Sea Press", (string)export["publish_json"]["publisher_name"]);
            // The JObject overload must give an export that is deep-equal to the one from the
            // string overload.
            Assert.True(JToken.DeepEquals(export, Structure.Standard.Inport(JObject.Parse(ComplexerTests.Record)).Export()));
        }

        [Fact]
        public void MissingKeysAndAnEmptyArrayKeepTheirDefaults()
        {
            // An empty array does not clear db_json; the export still holds one default row with
            // the schema's two keys set to null.
            var export = Structure.Standard.Inport("{'db_json':[],'publish_json':{'year':'2020'}}").Export();
            Assert.Equal(JTokenType.Null, export["subject"].Type);
            Assert.Equal("", (string)export["publish_json"]["month"]);
            Assert.Equal("2020", (string)export["publish_json"]["year"]);
            var row = (JObject)export["db_json"].Single();
            Assert.Equal(new[] { "db_name", "category" }, row.Properties().Select(x => x.Name));
            Assert.All(row.Properties(), x => Assert.Equal(JTokenType.Null, x.Value.Type));
        }

        [Fact]
        public void InportFromADataRowSkipsOnlyAMissingOrMalformedField()
        {
            var table = new DataTable();
            table.Columns.Add("title");
            table.Columns.Add("author_Json");
            table.Columns.Add("subject");
            table.Columns.Add("db_json");
            table.Columns.Add("publish_json");
            // The author_Json cell holds cut-off JSON, so only that field keeps its default while
            // the columns after it still import.
            var row = table.Rows.Add("Tides", "[{'author':", "Sea", "[{'db_name':'Lib'}]", "{'year':'2020'}");

            var export = Structure.Standard.Inport(row).Export();
            // doc_Type has no column, so its empty-string default remains.
            Assert.Equal("", (string)export["doc_Type"]);
            Assert.Equal("Tides", (string)export["title"]);
            Assert.Equal(JTokenType.Null, export["author_Json"].Single()["author"].Type);
            Assert.Equal("Sea", (string)export["subject"]);
            Assert.Equal("Lib", (string)export["db_json"].Single()["db_name"]);
            Assert.Equal("2020", (string)export["publish_json"]["year"]);
            // series_json has no column either, and its vol stays null.
            Assert.Equal(JTokenType.Null, export["series_json"]["vol"].Type);
        }

        [Fact]
        public void ToListArrayGivesOnePairPerPropertyWithNestedValuesAsJson()
        {
            // Each property becomes a pair of name and value, and a nested object's value is its
            // JSON text, which the test compares by parsing it again rather than by exact string.
            var pairs = JObject.Parse("{'title':'Tides','publish_json':{'year':'2020'}}").ToListArray();
            Assert.Equal(new[] { "title", "Tides" }, pairs[0]);
            Assert.Equal("publish_json", pairs[1][0]);
            Assert.True(JToken.DeepEquals(JObject.Parse("{'year':'2020'}"), JObject.Parse(pairs[1][1])));
            Assert.Equal(2, pairs.Count);
        }

        [Fact]
        public void CloneCopiesNamesAndTypesWithoutData()
        {
            var source = Structure.Standard.Inport(ComplexerTests.Record);
            var clone = source.Clone();
            Assert.Equal(source.Select(x => x.Name), clone.Select(x => x.Name));
            Assert.Equal(source.Select(x => x.Type), clone.Select(x => x.Type));
            // The clone keeps each name and type but drops all data, the same shape that Add in
            // ComplexerTests relies on for a new row.
            Assert.All(clone, x => Assert.Null(x.Data));
        }
    }
}

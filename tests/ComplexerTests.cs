/*
 * Tests the Complexer control after it loads a record parsed onto Structure.Standard, finding
 * top-level rows by entry name and walking down through their groups to the inputs. The tests
 * cover the shape that Load builds and whether input edits reach the entry list that was passed to
 * Load. They also check how selection spreads upward and clears elsewhere, how arrow movement
 * behaves, and how array rows are added and deleted.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Common.Complex.Tests
{
    /// <summary>
    /// Drives the control as a host does: Load of a filled Structure.Standard, then rows reached
    /// through Complexer.Items, ComplexItem.Items and ComplexJson.Items.
    /// </summary>
    public class ComplexerTests
    {
        /// <summary>
        /// The record, in single-quoted JSON, holds a plain field, an array whose second row leaves
        /// out a key, and a nested object.
        /// </summary>
        public const string Record = "{'doc_Type':'book','title':'Tides','author_Json':[{'author':'Ann','email':'ann@example.org'},{'author':'Bo'}],'publish_json':{'publisher_name':'Sea Press','year':'2020'}}";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own schema and
        /// control and cannot see another test's edits.
        /// </summary>
        private List<ComplexEntryItem> schema = Structure.Standard.Inport(Record);

        private Complexer complexer = new Complexer();

        public ComplexerTests()
        {
            this.complexer.Load(this.schema);
        }

        /// <summary>
        /// Single throws when no row, or more than one row, has the name.
        /// </summary>
        private ComplexItem Item(string name)
        {
            return this.complexer.Items.Single(x => x.Data.Name == name);
        }

        [Fact]
        public void LoadBuildsARowPerEntryAGroupPerArrayRowAndAnInputPerField()
        {
            Assert.Equal(this.schema.Select(x => x.Name), this.complexer.Items.Select(x => x.Data.Name));
            Assert.Equal(this.schema.Count, this.complexer.Controls.Count);
            // A plain field becomes one row that holds one group with one input.
            Assert.Equal("Tides", Item("title").Items.Single().Items.Single().Value);
            var authors = Item("author_Json");
            Assert.Equal(2, authors.Items.Count);
            // The row shows every field the schema defines for an author, not only the two the
            // record gives, and the missing ones show as empty strings.
            Assert.Equal(new[] { "Ann", "ann@example.org", "", "", "" }, authors.Items[0].Items.Select(x => x.Value));
            Assert.Equal("Bo", authors.Items[1].Items[0].Value);
            var publish = Item("publish_json").Items.Single();
            // The object entry renders as one group with six inputs, and the year is the fourth of
            // them.
            Assert.Equal(6, publish.Items.Count);
            Assert.Equal("2020", publish.Items[3].Value);

            // Movement(0) selects a row first, so the checks also prove that Clear resets
            // SelectedItem.
            this.complexer.Movement(0);
            this.complexer.Clear();
            Assert.Empty(this.complexer.Items);
            Assert.Empty(this.complexer.Controls);
            Assert.Null(this.complexer.SelectedItem);
        }

        [Fact]
        public void EditingAnInputWritesTheEntryAndRaisesTextChanged()
        {
            ComplexInput changed = null;
            this.complexer.AtInputTextChanged += x => changed = x;
            var input = Item("author_Json").Items[1].Items[1];
            input.Value = "bo@example.org";
            Assert.Same(input, changed);
            // Reading the value back through schema.Export shows that the control writes into the
            // very list given to Load, not into a copy.
            Assert.Equal("bo@example.org", (string)this.schema.Export()["author_Json"][1]["email"]);
        }

        [Fact]
        public void SelectingAnInputSelectsItsGroupAndRowAndDeselectsTheRowBefore()
        {
            var raised = new List<ComplexItem>();
            this.complexer.AtSelected += (sender, item) => raised.Add(item);
            var title = Item("title");
            title.Items[0].Items[0].Selected = true;
            var authors = Item("author_Json");
            var input = authors.Items[1].Items[2];
            input.Selected = true;

            Assert.True(authors.Items[1].Selected);
            Assert.Same(input, authors.Items[1].SelectedInput);
            Assert.True(authors.Selected);
            Assert.Same(authors, this.complexer.SelectedItem);
            // AtSelected fires once for each newly selected top-level row, in order, and no event
            // is raised for the title row losing its selection.
            Assert.Equal(new[] { title, authors }, raised);
            Assert.False(title.Selected);
            Assert.False(title.Items[0].Selected);
            Assert.False(title.Items[0].Items[0].Selected);
        }

        [Fact]
        public void SelectingAnotherGroupOrInputInTheSameRowMovesTheHighlight()
        {
            var authors = Item("author_Json");
            // Selecting a second input in the same group clears the first one.
            authors.Items[0].Items[0].Selected = true;
            authors.Items[0].Items[1].Selected = true;
            Assert.False(authors.Items[0].Items[0].Selected);
            // Selecting an input in another group of the same row clears the earlier group and its
            // input, and SelectedJson follows the new group.
            authors.Items[1].Items[0].Selected = true;
            Assert.False(authors.Items[0].Selected);
            Assert.False(authors.Items[0].Items[1].Selected);
            Assert.Same(authors.Items[1], authors.SelectedJson);
            Assert.True(authors.Selected);
        }

        [Fact]
        public void MovementSelectsTheFirstRowThenMovesOneRowAndStopsAtTheEnds()
        {
            var items = this.complexer.Items;
            // With nothing selected, Movement(0) picks the first row, and Movement(-1) on the
            // first row leaves it in place.
            this.complexer.Movement(0);
            Assert.Same(items[0], this.complexer.SelectedItem);
            this.complexer.Movement(-1);
            Assert.Same(items[0], this.complexer.SelectedItem);
            this.complexer.Movement(1);
            Assert.Same(items[1], this.complexer.SelectedItem);
            Assert.False(items[0].Selected);
            // Selecting an input deep in the last row makes that row the selected one, so the next
            // Movement(1) has nowhere to go.
            items.Last().Items[0].Items[0].Selected = true;
            this.complexer.Movement(1);
            Assert.Same(items.Last(), this.complexer.SelectedItem);
            this.complexer.Movement(-1);
            Assert.Same(items[items.Count - 2], this.complexer.SelectedItem);
        }

        [Fact]
        public void AddAppendsAnEmptyCopyOfTheFirstArrayRow()
        {
            var authors = Item("author_Json");
            // For an array entry, Data.Data holds the rows, each of which is its own list of
            // entries.
            var rows = (List<List<ComplexEntryItem>>)authors.Data.Data;
            authors.Add();
            Assert.Equal(3, rows.Count);
            Assert.Equal(rows[0].Select(x => x.Name), rows[2].Select(x => x.Name));
            // The new row repeats the names of the first row with null data, and the new group
            // control is bound to that same list.
            Assert.All(rows[2], x => Assert.Null(x.Data));
            Assert.Equal(3, authors.Items.Count);
            Assert.Same(rows[2], authors.Items[2].Data);
        }

        [Fact]
        public void DelRemovesThatArrayRowFromTheDataAndTheControl()
        {
            var authors = Item("author_Json");
            var rows = (List<List<ComplexEntryItem>>)authors.Data.Data;
            var first = authors.Items[0];
            authors.Del(first);
            Assert.Equal("Bo", rows.Single()[0].Data);
            Assert.Same(rows[0], authors.Items.Single().Data);
            // Del both removes the list from the data and disposes the group control.
            Assert.True(first.IsDisposed);
        }

        [Fact]
        public void DelKeepsTheLastRowAndMovesTheSelectionOffARemovedRow()
        {
            var authors = Item("author_Json");
            var rows = (List<List<ComplexEntryItem>>)authors.Data.Data;
            authors.Items[1].Items[3].Selected = true;
            authors.Del(authors.Items[1]);
            // Deleting the group that held the selection moves it to the first input of the
            // remaining group, and the top-level row stays selected.
            Assert.True(authors.Items[0].Items[0].Selected);
            Assert.Same(authors, this.complexer.SelectedItem);

            // With only one group left, Del keeps it, both for the array entry and for the object
            // entry.
            authors.Del(authors.Items[0]);
            Assert.Single(rows);
            Assert.Single(authors.Items);
            var publish = Item("publish_json");
            publish.Del(publish.Items[0]);
            Assert.Single(publish.Items);
        }
    }
}

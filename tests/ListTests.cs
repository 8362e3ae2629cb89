/*
 * Opens the tool's window with a TestMenu against a TestServer to check the Category combo box and
 * the SaveToList tree box that show lists kept on the server. Each test seeds the server's Store
 * or reads it back, finds private controls by field name through Ui.Field, and closes the form in
 * finally while using disposes the server. Because lists load without blocking, the tests use
 * Ui.Pump to wait for a condition and assert its result.
 */
using System.Linq;
using System.Threading.Tasks;
using Obsalin;
using Sunny.UI;
using Xunit;

namespace Tests
{
    /// <summary>The Category box and the "save to" lists kept on the server.</summary>
    public class ListTests
    {
        /// <summary>
        /// Gives the text of each item in the tree box, in order.
        /// </summary>
        private static string[] Lists(UIComboTreeView box) => box.Items.Cast<UIComboTreeView.TreeItem>().Select(i => i.Text).ToArray();

        [Fact]
        public void CategoryShowsItsListsOrHidesThem()
        {
            using (var server = new TestServer())
            {
                // The two lists differ in the third argument, 2 and 3, and only the one with 2 is
                // expected under category 2.
                server.Server.Store.Save(0, "Kampala houses", 2, "7");
                server.Server.Store.Save(0, "Rentals", 3, "7");
                var form = Ui.Open(new TestMenu());
                try
                {
                    var category = Ui.Field<UIComboBox>(form, "Category");
                    var saveTo = Ui.Field<UIComboTreeView>(form, "SaveToList");
                    var session = Ui.Field<AppSession>(form, "Session");

                    // The index is looked up by Value, so the order of Category.List does not
                    // matter; -1 must hide the list box.
                    category.SelectedIndex = Category.List.FindIndex(c => c.Value == -1);
                    Assert.Equal(-1, session.Category);
                    Assert.False(saveTo.Visible);

                    category.SelectedIndex = Category.List.FindIndex(c => c.Value == 2);
                    // The lists arrive later, so the test waits for exactly one item.
                    Assert.True(Ui.Pump(() => Lists(saveTo).Length == 1));
                    Assert.Equal(2, session.Category);
                    Assert.True(saveTo.Visible);
                    Assert.Equal(new[] { "Kampala houses" }, Lists(saveTo));
                }
                finally { form.Close(); }
            }
        }

        [Fact]
        public void AddCreatesAndRenamesListsThatOutliveTheServer()
        {
            using (var server = new TestServer())
            {
                var form = Ui.Open(new TestMenu());
                try
                {
                    var saveTo = Ui.Field<UIComboTreeView>(form, "SaveToList");
                    var add = Ui.Field<UISymbolButton>(form, "BtnAddList");

                    // With no list chosen, the typed name must be ignored; a fixed one second wait
                    // gives any request time before checking nothing was stored.
                    saveTo.SelectedValue = "";
                    saveTo.Text = "Ignored";
                    add.PerformClick();
                    Ui.Pump(() => false, 1000);
                    Assert.Empty(server.Server.Store.List(null));

                    // Value 0 creates a new list with the typed name.
                    saveTo.SelectedValue = 0;
                    saveTo.Text = "Hot leads";
                    add.PerformClick();
                    Assert.True(Ui.Pump(() => Lists(saveTo).Contains("Hot leads")));

                    // Choosing an existing list renames it rather than adding one, so "Warm leads"
                    // is then the only list.
                    saveTo.SelectedIndex = 0;
                    saveTo.Text = "Warm leads";
                    add.PerformClick();
                    Assert.True(Ui.Pump(() => Lists(saveTo).SequenceEqual(new[] { "Warm leads" })));

                    // After a restart and clearing the box, Refresh must bring the renamed list
                    // back from the server.
                    server.Restart();
                    saveTo.Items.Clear();
                    Ui.Field<UISymbolButton>(form, "BtnRefreshList").PerformClick();
                    Assert.True(Ui.Pump(() => Lists(saveTo).SequenceEqual(new[] { "Warm leads" })));
                }
                finally { form.Close(); }
            }
        }

        [Fact]
        public void ServerErrorIsLogged()
        {
            using (var server = new TestServer())
            {
                var form = Ui.Open(new TestMenu());
                try
                {
                    // Pointing UrlUtama at a path the server lacks forces the API call to fail.
                    form.UrlUtama = server.Server.BaseUrl + "/missing";
                    Ui.Field<UISymbolButton>(form, "BtnRefreshList").PerformClick();
                    Assert.True(Ui.Pump(() => Ui.Logs(form).Any(l => l.Message.StartsWith("API Error:"))));
                    // After the error the buttons and list box must be usable again and the
                    // Waiting indicator hidden.
                    Assert.True(Ui.Field<UISymbolButton>(form, "BtnRefreshList").Enabled && Ui.Field<UISymbolButton>(form, "BtnAddList").Enabled);
                    Assert.True(Ui.Field<UIComboTreeView>(form, "SaveToList").Enabled);
                    Assert.False(Ui.Field<UIProgressIndicator>(form, "Waiting").Visible);
                }
                finally { form.Close(); }
            }
        }
    }
}

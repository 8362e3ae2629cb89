/*
 * Checks that a user response deserializes into ZooplaCoUkUser, and that the window opens with its
 * session, an initialised browser, the ready log line and the debug and image options enabled.
 */
using Newtonsoft.Json;
using Obsalin;
using Obsalin.Axs;
using Sunny.UI;
using Xunit;

namespace Tests
{
    public class WindowTests
    {
        [Fact]
        public void UserResponseDeserializes()
        {
            // Newtonsoft matches property names without regard to case, so "pincode" fills
            // Pincode.
            var user = JsonConvert.DeserializeObject<ZooplaCoUkUser>(
                "{\"data\":{\"id\":12,\"name\":\"Jane\",\"has_phone\":true,\"showroom_address\":{\"pincode\":\"256\",\"city\":\"Kampala\"}}}");

            Assert.Equal(12, user.data.id);
            Assert.True(user.data.has_phone);
            Assert.Equal("256", user.data.showroom_address.Pincode);
            Assert.Equal("Kampala", user.data.showroom_address.city);
            // A field missing from the JSON, here images, stays null.
            Assert.Null(user.data.images);
        }

        [Fact]
        public void WindowOpensWithSessionAndBrowser()
        {
            Ui.WithWindow((form, menu) =>
            {
                Assert.NotNull(Ui.Field<AppSession>(form, "Session"));
                var browser = Ui.Field<AxBrowser>(form, "Browser");
                // CoreWebView2 is already set when the test body runs, so the browser has finished
                // initialising.
                Assert.NotNull(browser.WebView.CoreWebView2);
                Assert.Contains(Ui.Logs(form), l => l.Message.StartsWith("Sudah dapat digunakan"));
                Assert.True(Ui.Field<UICheckBox>(form, "IsDebug").Enabled);
                Assert.True(Ui.Field<UICheckBox>(form, "IsLoadImages").Enabled);
            });
        }
    }
}

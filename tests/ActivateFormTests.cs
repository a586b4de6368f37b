/*
 * Checks the activation window with a key that is refused: the six key boxes unlock one after
 * another, and a refused key clears them without writing a license file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WelteRen.Tests
{
    public class ActivateFormTests : FormTest
    {
        [Fact]
        public void WrongKeyIsRefusedAndBoxesStartOver()
        {
            using (ActivateForm form = new ActivateForm())
            {
                form.Show();
                TextBox[] boxes = Enumerable.Range(1, 6).Select(i => Find<TextBox>(form, "tbKey" + i)).ToArray();
                Assert.Equal("Client ID: NONE ", Find<Label>(form, "labClientId").Text);

                // A full first box unlocks the second; cutting the first back to three characters
                // locks every later box again.
                boxes[0].Text = "ABCDEF";
                boxes[1].Text = "GHIJKL";
                Assert.True(boxes[2].Enabled);
                boxes[0].Text = "ABC";
                Assert.All(boxes.Skip(1), box => Assert.False(box.Enabled));

                foreach (TextBox box in boxes)
                {
                    box.Text = "ABCDEF";
                }
                // One message box is expected for the refusal.
                Assert.Equal(1, ClickAndCloseMessageBox(Find<Button>(form, "btnActivate")));
                Assert.All(boxes, box => Assert.Equal("", box.Text));
                Assert.Equal(new[] { true, false, false, false, false, false }, boxes.Select(box => box.Enabled));
                Assert.False(File.Exists(Program.LICENSE_FILE_PATH));
            }
        }
    }
}

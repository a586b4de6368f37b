/*
 * Drives the settings window in a fresh working folder and reads back the JSON it saves, covering
 * a full file with two alert files and one holding only a port name.
 */
using Newtonsoft.Json;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WelteRen.Tests
{
    public class ConfigFormTests : FormTest
    {
        private static ConfigFileClass ReadConfig()
        {
            return JsonConvert.DeserializeObject<ConfigFileClass>(File.ReadAllText(Program.CONFIG_FILE_PATH));
        }

        [Fact]
        public void ShowsChangesAndSavesSettings()
        {
            // Recipients here carry only SrNo and PhNo, so the other grid cells load empty.
            File.WriteAllText(Program.CONFIG_FILE_PATH, @"{ ""PortName"": ""COM1"", ""alertConfig"": [
                { ""alertFileName"": ""door.log"", ""recepients"": [ { ""SrNo"": ""1"", ""PhNo"": ""5551234"" } ] },
                { ""alertFileName"": ""fire.log"", ""recepients"": [ { ""SrNo"": ""1"", ""PhNo"": ""5550000"" } ] } ] }");
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                ComboBox cbPortName = Find<ComboBox>(form, "cbPortName");
                ListBox lbAlertFiles = Find<ListBox>(form, "lbAlertFiles");
                DataGridView dgvRecepients = Find<DataGridView>(form, "dgvRecepients");
                TextBox tbAlertFile = Find<TextBox>(form, "tbAlertFile");
                Assert.Equal("COM1", cbPortName.Text);
                // GetItemText uses the list's DisplayMember, so the items show as their file
                // names.
                Assert.Equal(new[] { "door.log", "fire.log" }, lbAlertFiles.Items.Cast<object>().Select(lbAlertFiles.GetItemText));

                // Nothing typed adds nothing; nothing selected removes nothing.
                Find<Button>(form, "btnAddFile").PerformClick();
                Find<Button>(form, "btnRemoveFile").PerformClick();
                Assert.Equal(2, lbAlertFiles.Items.Count);

                cbPortName.Text = "COM7";
                lbAlertFiles.SelectedIndex = 0;
                Assert.Equal("5551234", dgvRecepients.Rows[0].Cells["PhNo"].Value);
                // This row stays only in the grid until the selection change below stores it into
                // door.log.
                dgvRecepients.Rows.Add("2", "5559999", "Sat", "Sun", "8", "20");
                tbAlertFile.Text = "gas.log";
                Find<Button>(form, "btnAddFile").PerformClick();
                // The list is now door, fire, gas; index 1 picks fire.log, which is then removed,
                // leaving door and gas.
                lbAlertFiles.SelectedIndex = 1;
                Find<Button>(form, "btnRemoveFile").PerformClick();
                // Save must show exactly one message box.
                Assert.Equal(1, ClickAndCloseMessageBox(Find<Button>(form, "btnSave")));
            }

            ConfigFileClass config = ReadConfig();
            Assert.Equal("COM7", config.PortName);
            Assert.Equal(new[] { "door.log", "gas.log" }, config.alertConfig.Select(a => a.alertFileName));
            Recepients[] door = config.alertConfig[0].recepients;
            // The loaded row comes first, then the added one, in grid order.
            Assert.Equal(new[] { "5551234", "5559999" }, door.Select(r => r.PhNo));
            Assert.Equal(new[] { "2", "Sat", "Sun", "8", "20" }, new[] { door[1].SrNo, door[1].DaysFrom, door[1].DaysTo, door[1].HrsFrom, door[1].HrsTo });
            // gas.log starts with null recipients and gets an empty array only if it was shown in
            // the grid before saving, so both outcomes pass.
            Assert.Empty(config.alertConfig[1].recepients ?? new Recepients[0]);
        }

        [Fact]
        public void SettingsFileWithOnlyPortNameLoadsAndSaves()
        {
            File.WriteAllText(Program.CONFIG_FILE_PATH, @"{ ""PortName"": ""COM3"" }");
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                // A missing alertConfig must load as an empty list instead of failing.
                Assert.Empty(Find<ListBox>(form, "lbAlertFiles").Items);
                ClickAndCloseMessageBox(Find<Button>(form, "btnSave"));
            }
            Assert.Equal("COM3", ReadConfig().PortName);
        }
    }
}

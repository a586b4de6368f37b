/*
 * Edits the settings file: on load it reads the JSON at Program.CONFIG_FILE_PATH, offers the
 * machine's serial port names and lists the saved alert files. The list box holds the
 * AlertFileConfig objects themselves. currentAlertFile points at the one whose recipients the grid
 * shows. storeRecepients writes grid edits back into that object when the selection changes or
 * Save is pressed, and Save then serializes the port name and every list item, in list order.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace WelteRen
{
    /// <summary>
    /// The settings window: the serial port and the alert files with their recipients, saved as
    /// JSON in Program.CONFIG_FILE_PATH.
    /// </summary>
    public class ConfigForm : Form
    {
        private IContainer components;
        private Label labPortName;
        private ComboBox cbPortName;
        private Label labAlertFiles;
        private ListBox lbAlertFiles;
        private TextBox tbAlertFile;
        private Button btnAddFile;
        private Button btnRemoveFile;
        private Label labRecepients;
        private DataGridView dgvRecepients;
        private Button btnSave;

        // The alert file whose recipients the grid shows.
        private AlertFileConfig currentAlertFile;
        public ConfigForm()
        {
            InitializeComponent();
        }

        private void ConfigForm_Load(object sender, EventArgs e)
        {
            ConfigFileClass config = new ConfigFileClass();
            if (File.Exists(Program.CONFIG_FILE_PATH))
            {
                // A missing file leaves the defaults of a new ConfigFileClass; an existing file
                // replaces them wholesale.
                config = JsonConvert.DeserializeObject<ConfigFileClass>(File.ReadAllText(Program.CONFIG_FILE_PATH));
            }
            cbPortName.Items.AddRange(SerialPort.GetPortNames());
            // The saved name is shown even when it is not among the ports found now, so it is kept
            // on save.
            cbPortName.Text = config.PortName;
            // A file holding only a port name yields a null alertConfig, which AddRange would
            // reject.
            if (config.alertConfig != null)
            {
                lbAlertFiles.Items.AddRange(config.alertConfig);
            }
        }

        private void lbAlertFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Must run before currentAlertFile is reassigned: it saves the grid into the file
            // selected until now, otherwise those edits would be lost or land in the newly
            // selected file.
            storeRecepients();
            currentAlertFile = (AlertFileConfig)lbAlertFiles.SelectedItem;
            dgvRecepients.Rows.Clear();
            // With nothing selected the grid is locked, since rows typed there would have no file
            // to be stored in.
            dgvRecepients.Enabled = currentAlertFile != null;
            if (currentAlertFile != null && currentAlertFile.recepients != null)
            {
                foreach (Recepients r in currentAlertFile.recepients)
                {
                    // Cell order here must match the column order built in InitializeComponent and
                    // the indexes read back in storeRecepients.
                    dgvRecepients.Rows.Add(r.SrNo, r.PhNo, r.DaysFrom, r.DaysTo, r.HrsFrom, r.HrsTo);
                }
            }
        }

        /// <summary>
        /// Copies the grid's rows into the alert file it shows.
        /// </summary>
        private void storeRecepients()
        {
            if (currentAlertFile == null)
            {
                return;
            }
            // Commits a cell still being edited so its typed value is read.
            dgvRecepients.EndEdit();
            List<Recepients> recepients = new List<Recepients>();
            foreach (DataGridViewRow row in dgvRecepients.Rows)
            {
                if (!row.IsNewRow)
                {
                    Recepients r = new Recepients();
                    // Convert.ToString turns an empty cell's null into an empty string, so a
                    // recipient loaded with only SrNo and PhNo is saved with "" for the day and
                    // hour fields.
                    r.SrNo = Convert.ToString(row.Cells[0].Value);
                    r.PhNo = Convert.ToString(row.Cells[1].Value);
                    r.DaysFrom = Convert.ToString(row.Cells[2].Value);
                    r.DaysTo = Convert.ToString(row.Cells[3].Value);
                    r.HrsFrom = Convert.ToString(row.Cells[4].Value);
                    r.HrsTo = Convert.ToString(row.Cells[5].Value);
                    recepients.Add(r);
                }
            }
            currentAlertFile.recepients = recepients.ToArray();
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            // Text is trimmed, so "  gas.log " is added as "gas.log" and blank input adds nothing;
            // the same name may be added twice.
            if (tbAlertFile.Text.Trim() != "")
            {
                AlertFileConfig alertFile = new AlertFileConfig();
                alertFile.alertFileName = tbAlertFile.Text.Trim();
                lbAlertFiles.Items.Add(alertFile);
                tbAlertFile.Clear();
            }
        }

        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            if (lbAlertFiles.SelectedItem != null)
            {
                lbAlertFiles.Items.Remove(lbAlertFiles.SelectedItem);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            storeRecepients();
            ConfigFileClass config = new ConfigFileClass();
            config.PortName = cbPortName.Text;
            config.alertConfig = new AlertFileConfig[lbAlertFiles.Items.Count];
            lbAlertFiles.Items.CopyTo(config.alertConfig, 0);
            File.WriteAllText(Program.CONFIG_FILE_PATH, JsonConvert.SerializeObject(config, Formatting.Indented));
            MessageBox.Show("Settings Saved");
        }

        private void ConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // After an activation the hidden ActivateForm still holds the message loop.
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labPortName = new Label();
            this.cbPortName = new ComboBox();
            this.labAlertFiles = new Label();
            this.lbAlertFiles = new ListBox();
            this.tbAlertFile = new TextBox();
            this.btnAddFile = new Button();
            this.btnRemoveFile = new Button();
            this.labRecepients = new Label();
            this.dgvRecepients = new DataGridView();
            this.btnSave = new Button();
            ((ISupportInitialize)(this.dgvRecepients)).BeginInit();
            this.SuspendLayout();
            // 
            // labPortName
            // 
            this.labPortName.AutoSize = true;
            this.labPortName.Location = new Point(12, 15);
            this.labPortName.Name = "labPortName";
            this.labPortName.Text = "Port Name";
            // 
            // cbPortName
            // 
            this.cbPortName.Location = new Point(110, 12);
            this.cbPortName.Name = "cbPortName";
            this.cbPortName.Size = new Size(150, 27);
            this.cbPortName.TabIndex = 0;
            // 
            // labAlertFiles
            // 
            this.labAlertFiles.AutoSize = true;
            this.labAlertFiles.Location = new Point(12, 50);
            this.labAlertFiles.Name = "labAlertFiles";
            this.labAlertFiles.Text = "Alert Files";
            // 
            // lbAlertFiles
            // 
            this.lbAlertFiles.DisplayMember = "alertFileName";
            this.lbAlertFiles.Location = new Point(12, 75);
            this.lbAlertFiles.Name = "lbAlertFiles";
            this.lbAlertFiles.Size = new Size(220, 232);
            this.lbAlertFiles.TabIndex = 1;
            this.lbAlertFiles.SelectedIndexChanged += new EventHandler(this.lbAlertFiles_SelectedIndexChanged);
            // 
            // tbAlertFile
            // 
            this.tbAlertFile.Location = new Point(12, 315);
            this.tbAlertFile.Name = "tbAlertFile";
            this.tbAlertFile.Size = new Size(220, 27);
            this.tbAlertFile.TabIndex = 2;
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new Point(12, 350);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new Size(105, 35);
            this.btnAddFile.TabIndex = 3;
            this.btnAddFile.Text = "Add File";
            this.btnAddFile.Click += new EventHandler(this.btnAddFile_Click);
            // 
            // btnRemoveFile
            // 
            this.btnRemoveFile.Location = new Point(127, 350);
            this.btnRemoveFile.Name = "btnRemoveFile";
            this.btnRemoveFile.Size = new Size(105, 35);
            this.btnRemoveFile.TabIndex = 4;
            this.btnRemoveFile.Text = "Remove File";
            this.btnRemoveFile.Click += new EventHandler(this.btnRemoveFile_Click);
            // 
            // labRecepients
            // 
            this.labRecepients.AutoSize = true;
            this.labRecepients.Location = new Point(250, 50);
            this.labRecepients.Name = "labRecepients";
            this.labRecepients.Text = "Recepients of the selected alert file";
            // 
            // dgvRecepients
            // 
            foreach (string column in new string[] { "SrNo", "PhNo", "DaysFrom", "DaysTo", "HrsFrom", "HrsTo" })
            {
                this.dgvRecepients.Columns.Add(column, column);
            }
            this.dgvRecepients.Enabled = false;
            this.dgvRecepients.Location = new Point(250, 75);
            this.dgvRecepients.Name = "dgvRecepients";
            this.dgvRecepients.Size = new Size(710, 310);
            this.dgvRecepients.TabIndex = 5;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(855, 400);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(105, 35);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // ConfigForm
            // 
            this.AutoScaleDimensions = new SizeF(9F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(975, 450);
            this.Controls.Add(this.labPortName);
            this.Controls.Add(this.cbPortName);
            this.Controls.Add(this.labAlertFiles);
            this.Controls.Add(this.lbAlertFiles);
            this.Controls.Add(this.tbAlertFile);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.btnRemoveFile);
            this.Controls.Add(this.labRecepients);
            this.Controls.Add(this.dgvRecepients);
            this.Controls.Add(this.btnSave);
            this.Font = new Font("Times New Roman", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "ConfigForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.FormClosed += new FormClosedEventHandler(this.ConfigForm_FormClosed);
            this.Load += new EventHandler(this.ConfigForm_Load);
            ((ISupportInitialize)(this.dgvRecepients)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

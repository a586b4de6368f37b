/*
 * Gates the program on a license key tied to this machine: on load it reads a serial through
 * Program.GetBiosInformation and shows it as the client ID. The text-change handlers then unlock
 * the six key boxes one after another. The Activate button joins the six parts and compares them
 * with the key iCamKeygen.generateKey derives from that serial. On a match it writes the key to
 * Program.LICENSE_FILE_PATH and opens ConfigForm; otherwise it resets the boxes.
 */
using Partial_Key_Verification_Lib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WelteRen
{
    public class ActivateForm : Form
    {
        private IContainer components;
        private TextBox tbKey6;
        private TextBox tbKey5;
        private TextBox tbKey4;
        private TextBox tbKey3;
        private TextBox tbKey2;
        private TextBox tbKey1;
        private Button btnActivate;
        private Label label1;
        private Label label2;
        private Label labClientId;

        /// <summary>
        /// Filled in ActivateForm_Load and read in btnActivate_Click, so the comparison relies on
        /// Load having run first; it stays "" if no serial is returned.
        /// </summary>
        private string serialNo = "";
        public ActivateForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Exactly 6 characters, the MaxLength of every box, unlocks and focuses the next box. Any
        /// other length disables all later boxes, so the key must be typed in order. tbKey6 has no
        /// handler, so its length is only checked by the final comparison.
        /// </summary>
        private void tbKey1_TextChanged(object sender, EventArgs e)
        {
            if (tbKey1.Text.Length == 6)
            {
                tbKey2.Enabled = true;
                tbKey2.Focus();
            }
            else
            {
                tbKey2.Enabled = false;
                tbKey3.Enabled = false;
                tbKey4.Enabled = false;
                tbKey5.Enabled = false;
                tbKey6.Enabled = false;
            }
        }

        private void tbKey2_TextChanged(object sender, EventArgs e)
        {
            if (tbKey2.Text.Length == 6)
            {
                tbKey3.Enabled = true;
                tbKey3.Focus();
            }
            else
            {
                tbKey3.Enabled = false;
                tbKey4.Enabled = false;
                tbKey5.Enabled = false;
                tbKey6.Enabled = false;
            }
        }

        private void tbKey3_TextChanged(object sender, EventArgs e)
        {
            if (tbKey3.Text.Length == 6)
            {
                tbKey4.Enabled = true;
                tbKey4.Focus();
            }
            else
            {
                tbKey4.Enabled = false;
                tbKey5.Enabled = false;
                tbKey6.Enabled = false;
            }
        }

        private void tbKey4_TextChanged(object sender, EventArgs e)
        {
            if (tbKey4.Text.Length == 6)
            {
                tbKey5.Enabled = true;
                tbKey5.Focus();
            }
            else
            {
                tbKey5.Enabled = false;
                tbKey6.Enabled = false;
            }
        }

        private void tbKey5_TextChanged(object sender, EventArgs e)
        {
            if (tbKey5.Text.Length == 6)
            {
                tbKey6.Enabled = true;
                tbKey6.Focus();
            }
            else
            {
                tbKey6.Enabled = false;
            }
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                // Six full parts such as "ABC123" give five hyphens and 41 characters. Trim only
                // strips the ends, so empty boxes still leave their hyphens in place.
                String sInputKey = tbKey1.Text + "-" + tbKey2.Text + "-" + tbKey3.Text + "-" + tbKey4.Text + "-" + tbKey5.Text + "-" + tbKey6.Text;
                sInputKey = sInputKey.Trim();
                // This is an exact, case-sensitive comparison. The boxes force upper case, so a
                // generated key with lower-case letters could never match.
                if (iCamKeygen.generateKey(serialNo) == sInputKey)
                {
                    // The key file is written before the form hides. The form is hidden, not
                    // closed, and then ConfigForm is shown.
                    File.WriteAllText(Program.LICENSE_FILE_PATH, sInputKey);
                    MessageBox.Show("Product Activation Successful");
                    this.Hide();
                    ConfigForm frmConfig = new ConfigForm();
                    frmConfig.Show();
                }
                else
                {
                    // Clears every part and returns input to the first box, matching the disabled
                    // state that InitializeComponent sets up.
                    tbKey1.Clear(); tbKey2.Clear(); tbKey3.Clear(); tbKey4.Clear(); tbKey5.Clear(); tbKey6.Clear();
                    tbKey1.Enabled = true; tbKey2.Enabled = false; tbKey3.Enabled = false;
                    tbKey4.Enabled = false; tbKey5.Enabled = false; tbKey6.Enabled = false;
                    MessageBox.Show("Product Activation Failed");
                }
            }
            catch
            {
                // Any exception gets the same reset and failure message, including one from
                // generateKey or from the file write.
                tbKey1.Clear(); tbKey2.Clear(); tbKey3.Clear(); tbKey4.Clear(); tbKey5.Clear(); tbKey6.Clear();
                tbKey1.Enabled = true; tbKey2.Enabled = false; tbKey3.Enabled = false;
                tbKey4.Enabled = false; tbKey5.Enabled = false; tbKey6.Enabled = false;
                MessageBox.Show("Product Activation Failed");
            }
        }

        private void ActivateForm_Load(object sender, EventArgs e)
        {
            serialNo = Program.GetBiosInformation();
            // "NONE" is only a label text; serialNo itself stays empty.
            if (serialNo != "")
            {
                labClientId.Text = "Client ID: " + serialNo;
            }
            else
            {
                labClientId.Text = "Client ID: NONE ";
            }
            Application.DoEvents();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivateForm));
            this.tbKey6 = new TextBox();
            this.tbKey5 = new TextBox();
            this.tbKey4 = new TextBox();
            this.tbKey3 = new TextBox();
            this.tbKey2 = new TextBox();
            this.tbKey1 = new TextBox();
            this.btnActivate = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.labClientId = new Label();
            this.SuspendLayout();
            // 
            // tbKey6
            // 
            this.tbKey6.CharacterCasing = CharacterCasing.Upper;
            this.tbKey6.Enabled = false;
            this.tbKey6.Font = new Font("Eras Bold ITC", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbKey6.Location = new Point(685, 202);
            this.tbKey6.Margin = new Padding(3, 4, 3, 4);
            this.tbKey6.MaxLength = 6;
            this.tbKey6.Name = "tbKey6";
            this.tbKey6.Size = new Size(94, 31);
            this.tbKey6.TabIndex = 27;
            // 
            // tbKey5
            // 
            this.tbKey5.CharacterCasing = CharacterCasing.Upper;
            this.tbKey5.Enabled = false;
            this.tbKey5.Font = new Font("Eras Bold ITC", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbKey5.Location = new Point(579, 202);
            this.tbKey5.Margin = new Padding(3, 4, 3, 4);
            this.tbKey5.MaxLength = 6;
            this.tbKey5.Name = "tbKey5";
            this.tbKey5.Size = new Size(94, 31);
            this.tbKey5.TabIndex = 26;
            this.tbKey5.TextChanged += new EventHandler(this.tbKey5_TextChanged);
            // 
            // tbKey4
            // 
            this.tbKey4.CharacterCasing = CharacterCasing.Upper;
            this.tbKey4.Enabled = false;
            this.tbKey4.Font = new Font("Eras Bold ITC", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbKey4.Location = new Point(474, 202);
            this.tbKey4.Margin = new Padding(3, 4, 3, 4);
            this.tbKey4.MaxLength = 6;
            this.tbKey4.Name = "tbKey4";
            this.tbKey4.Size = new Size(94, 31);
            this.tbKey4.TabIndex = 25;
            this.tbKey4.TextChanged += new EventHandler(this.tbKey4_TextChanged);
            // 
            // tbKey3
            // 
            this.tbKey3.CharacterCasing = CharacterCasing.Upper;
            this.tbKey3.Enabled = false;
            this.tbKey3.Font = new Font("Eras Bold ITC", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbKey3.Location = new Point(368, 202);
            this.tbKey3.Margin = new Padding(3, 4, 3, 4);
            this.tbKey3.MaxLength = 6;
            this.tbKey3.Name = "tbKey3";
            this.tbKey3.Size = new Size(94, 31);
            this.tbKey3.TabIndex = 24;
            this.tbKey3.TextChanged += new EventHandler(this.tbKey3_TextChanged);
            // 
            // tbKey2
            // 
            this.tbKey2.CharacterCasing = CharacterCasing.Upper;
            this.tbKey2.Enabled = false;
            this.tbKey2.Font = new Font("Eras Bold ITC", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbKey2.Location = new Point(262, 202);
            this.tbKey2.Margin = new Padding(3, 4, 3, 4);
            this.tbKey2.MaxLength = 6;
            this.tbKey2.Name = "tbKey2";
            this.tbKey2.Size = new Size(94, 31);
            this.tbKey2.TabIndex = 23;
            this.tbKey2.TextChanged += new EventHandler(this.tbKey2_TextChanged);
            // 
            // tbKey1
            // 
            this.tbKey1.CharacterCasing = CharacterCasing.Upper;
            this.tbKey1.Font = new Font("Eras Bold ITC", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tbKey1.Location = new Point(156, 202);
            this.tbKey1.Margin = new Padding(3, 4, 3, 4);
            this.tbKey1.MaxLength = 6;
            this.tbKey1.Name = "tbKey1";
            this.tbKey1.Size = new Size(94, 31);
            this.tbKey1.TabIndex = 22;
            this.tbKey1.TextChanged += new EventHandler(this.tbKey1_TextChanged);
            // 
            // btnActivate
            // 
            this.btnActivate.Location = new Point(350, 251);
            this.btnActivate.Margin = new Padding(4);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new Size(112, 38);
            this.btnActivate.TabIndex = 28;
            this.btnActivate.Text = "Activate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Times New Roman", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(14, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(795, 95);
            this.label1.TabIndex = 29;
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(33, 211);
            this.label2.Name = "label2";
            this.label2.Size = new Size(95, 19);
            this.label2.TabIndex = 30;
            this.label2.Text = "License Key";
            // 
            // labClientId
            // 
            this.labClientId.AutoSize = true;
            this.labClientId.Location = new Point(310, 142);
            this.labClientId.Name = "labClientId";
            this.labClientId.Size = new Size(215, 19);
            this.labClientId.TabIndex = 32;
            this.labClientId.Text = "Client ID: CABDRBDABAAB";
            // 
            // ActivateForm
            // 
            this.AutoScaleDimensions = new SizeF(9F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(825, 303);
            this.Controls.Add(this.labClientId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.tbKey6);
            this.Controls.Add(this.tbKey5);
            this.Controls.Add(this.tbKey4);
            this.Controls.Add(this.tbKey3);
            this.Controls.Add(this.tbKey2);
            this.Controls.Add(this.tbKey1);
            this.Font = new Font("Times New Roman", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Newrolert Activation";
            this.Load += new EventHandler(this.ActivateForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

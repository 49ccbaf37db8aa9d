/*
 * Dialog that edits proxy settings stored as Key=value lines in Proxy.ini, a path relative to the
 * process's current directory. The constructor builds the controls, selects the first proxy type
 * and then overwrites fields with any values found in the file. OK rewrites the whole file from
 * the fields, and Cancel closes without writing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SysFrame
{
    /// <summary>
    /// 代理服务器设置（Proxy.ini）：确定写入，取消不写
    /// </summary>
    public class SetProxyServer : Form
    {
        private const string ProxyFile = "Proxy.ini";
        private ComboBox cbProxyType;
        private TextBox txtAddress;
        private TextBox txtPort;
        private TextBox txtUser;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public SetProxyServer()
        {
            InitializeComponent();
            // Index 0 stays selected when the file is missing or has no Type line.
            cbProxyType.Items.AddRange(new object[] { "None", "HTTP", "SOCKS4", "SOCKS5" });
            cbProxyType.SelectedIndex = 0;
            //读取已有的代理设置
            if (File.Exists(ProxyFile))
            {
                foreach (string line in File.ReadAllLines(ProxyFile))
                {
                    // Splits at the first '=', so a value may itself contain '='; lines without
                    // '=', such as the [Proxy] header, are skipped.
                    int index = line.IndexOf('=');
                    if (index < 0)
                        continue;
                    string value = line.Substring(index + 1);
                    // Keys must match exactly, with no trimming or case folding; unknown keys are
                    // ignored.
                    switch (line.Substring(0, index))
                    {
                        case "Type": cbProxyType.SelectedItem = value; break;
                        case "Address": txtAddress.Text = value; break;
                        case "Port": txtPort.Text = value; break;
                        case "User": txtUser.Text = value; break;
                        case "Password": txtPassword.Text = value; break;
                    }
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Replaces any existing file; address, port and user are trimmed, but the password is
            // written as typed.
            File.WriteAllLines(ProxyFile, new string[] { "[Proxy]", "Type=" + cbProxyType.SelectedItem, "Address=" + txtAddress.Text.Trim(),
                "Port=" + txtPort.Text.Trim(), "User=" + txtUser.Text.Trim(), "Password=" + txtPassword.Text });
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Places a label and a text box on one row at the given y; the label sits 4 pixels lower
        /// so its text lines up with the box.
        /// </summary>
        private TextBox AddRow(string text, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(20, y + 4);
            label.Text = text;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(110, y);
            textBox.Size = new Size(170, 23);
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Text rows start at y 50 and step down by 35 pixels below the type row at 15, with the
        /// buttons at 195.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbProxyType = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            Label lblType = new Label();
            lblType.AutoSize = true;
            lblType.Location = new Point(20, 19);
            lblType.Text = "代理类型：";
            this.cbProxyType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbProxyType.Location = new Point(110, 15);
            this.cbProxyType.Name = "cbProxyType";
            this.cbProxyType.Size = new Size(170, 23);
            this.Controls.Add(lblType);
            this.Controls.Add(this.cbProxyType);
            this.txtAddress = AddRow("代理地址：", 50);
            this.txtPort = AddRow("端口：", 85);
            this.txtUser = AddRow("用户名：", 120);
            this.txtPassword = AddRow("密码：", 155);
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new Point(60, 195);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 27);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(160, 195);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 27);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ClientSize = new Size(300, 240);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetProxyServer";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "代理服务器设置";
            this.ResumeLayout(false);
        }
    }
}

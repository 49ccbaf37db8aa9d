/*
 * Runs a dialog that links the current user to this PC by phone. The user enters a phone number,
 * requests an SMS code, then submits that code with this machine's MAC address. Each service call
 * is given a WaitCallback, which passes the response to MemoryData's SynchContext.Send so the
 * result handler runs on that context and can touch controls. The isCountingDown flag and the
 * countingDown counter are shared by the code-request click, its result handler and the timer
 * tick; together they block repeat requests while a request is pending or the 120-second countdown
 * runs. A successful bind closes the form with DialogResult.OK, and Cancel closes it with Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using OwnDrawControl;
using OwnDrawControl.Zenvovel.Control.MyButton;
using OwnDrawControl.Zenvovel.Control.MyMessageBox;
using OwnDrawControl.Zenvovel.Control.MyTextBox;
using SysFrame.Service;
using SYSCommon;
using SYSCommon.Library;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using System.Management;

namespace SysFrame.View.Popup
{
    /// <summary>
    /// 绑定手机号窗体
    /// </summary>
    public class BindEquipmentFrm : ZenvovelDIYForm.MyForm
    {
        //倒计时默认2分钟
        private int countingDown = 120;
        /// <summary>
        /// Set true as soon as a code request is sent, not only when the countdown starts, so a
        /// second click during a pending request is ignored. It is cleared on a timeout, on a
        /// negative RetCode, or when the countdown ends.
        /// </summary>
        private bool isCountingDown = false;

        private IContainer components;
        private Panel panelMain;
        private Label lbPhone;
        private MyTextBox txtPhone;
        private MyTextBox txtVerificationCode;
        private Label lbVerificationCode;
        private ZenvovelButton btnVerificationCode;
        private ZenvovelButton btnSure;
        private System.Windows.Forms.Timer timer;
        private ZenvovelButton btnCancel;

        public BindEquipmentFrm()
        {
            // Must run first, because the color assignments below act on buttons that
            // InitializeComponent creates and would meet null fields before it.
            InitializeComponent();

            //按钮颜色设置
            btnSure.BackColor = SysColors.SureButtonBackColor;
            btnSure.ForeColor = SysColors.ButtonForeColor;
            btnSure.FlatAppearance.MouseOverBackColor = SysColors.SureButtonMouseMoveColor;
            btnSure.FlatAppearance.MouseDownBackColor = SysColors.SureButtonMouseMoveColor;

            btnVerificationCode.BackColor = SysColors.SureButtonBackColor;
            btnVerificationCode.ForeColor = SysColors.ButtonForeColor;
            btnVerificationCode.FlatAppearance.MouseOverBackColor = SysColors.SureButtonMouseMoveColor;
            btnVerificationCode.FlatAppearance.MouseDownBackColor = SysColors.SureButtonMouseMoveColor;

            btnCancel.BackColor = SysColors.CancelButtonBackColor;
            btnCancel.ForeColor = SysColors.ButtonForeColor;
            btnCancel.FlatAppearance.MouseOverBackColor = SysColors.CancelButtonMouseMoveColor;
            btnCancel.FlatAppearance.MouseDownBackColor = SysColors.CancelButtonMouseMoveColor;
        }

        /// <summary>
        /// Created with the form and reused for every click.
        /// </summary>
        GetUserdeviceIcodeService getUserdeviceIcodeService = new GetUserdeviceIcodeService();
        UserdeviceBindService userdeviceBindService = new UserdeviceBindService();

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Only emptiness after trimming is checked. The format of the phone number and code is
            // left to the server, whose RetMessage is shown on rejection.
            if (string.IsNullOrEmpty(txtPhone.Text.Trim()))
            {
                MyMessageBox.Show("请输入手机号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this.Icon);
                return;
            }
            if (string.IsNullOrEmpty(txtVerificationCode.Text.Trim()))
            {
                MyMessageBox.Show("请输入验证码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this.Icon);
                return;
            }
            //设置请求参数
            UserdeviceBindRequestVO requestVO = new UserdeviceBindRequestVO();
            requestVO.UserID = CommonMemoryData.GetInstance().GetCurUserInfo().UserID;
            requestVO.PhoneNumber = txtPhone.Text.Trim();
            // This is the address of the last IP-enabled adapter, an empty string if none is
            // found, or null if WMI fails; it is sent as is.
            requestVO.DeviceID = GetMacAddress();
            requestVO.ClientType = "pc";
            requestVO.VerificationCode = txtVerificationCode.Text.Trim();
            WaitCallback waitCallback = new WaitCallback(GetUserdeviceBindResult);
            // Unlike the code request, no flag guards this call, so each click sends a separate
            // bind request.
            userdeviceBindService.UserdeviceBindAsync(requestVO, waitCallback);
        }

        /// <summary>
        ///  获取结果回调
        /// </summary>
        /// <param name="state"></param>
        private void GetUserdeviceBindResult(object state)
        {
            SendOrPostCallback callback = new SendOrPostCallback(ManageResultUserdeviceBind);
            // Send blocks the calling thread until ManageResultUserdeviceBind returns on the
            // context, including while its message box is open.
            MemoryData.GetInstance().SynchContext.Send(callback, state);
        }

        /// <summary>
        /// 处理绑定结果
        /// </summary>
        /// <param name="state"></param>
        private void ManageResultUserdeviceBind(object state)
        {
            // A null state, or a state of any other type, is reported as a timeout.
            UserdeviceBindResponseVO responseVO = state as UserdeviceBindResponseVO;
            if (responseVO == null)
            {
                MyMessageBox.Show("网络连接超时", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error, this.Icon);
                return;
            }

            // A zero or positive RetCode counts as success, and a negative one as failure.
            if (responseVO.Result.RetCode >= 0)
            {
                //绑定成功
                MyMessageBox.Show("身份验证成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this.Icon);
                // Set before Close so that the ShowDialog caller reads OK.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                //绑定失败
                MyMessageBox.Show(responseVO.Result.RetMessage.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error, this.Icon);
            }
        }


        /// <summary>
        /// 获取本机物理地址
        /// </summary>
        /// <returns></returns>
        public string GetMacAddress()
        {
            try
            {
              
                string mac = string.Empty;
                // Enumerates every Win32_NetworkAdapterConfiguration instance through WMI.
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");//从WMI对象中获取网络适配器
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    //取启用了IP的网卡的mac
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        mac = mo["MacAddress"].ToString();
                    }
                    // Each ManagementObject is disposed inside the loop right after it is read.
                    mo.Dispose();
                }
                moc.Dispose();
                mc.Dispose();
                return mac;
            }
            catch
            {
                // Any WMI error yields null instead of an exception, and that null becomes the
                // request's DeviceID.
                return null;
            }
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVerificationCode_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtPhone.Text.Trim()))
            {
                MyMessageBox.Show("请输入手机号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this.Icon);
                return;
            }
            // While a request or the countdown runs, a click after the phone check does nothing
            // and shows no message.
            if (isCountingDown == false)
            {
                isCountingDown = true;
                //设置请求参数
                GetUserdeviceIcodeRequestVO requestVO = new GetUserdeviceIcodeRequestVO();
                // GetCurUserInfo() is dereferenced directly, so a current user must be set before
                // this form is used.
                requestVO.UserID = CommonMemoryData.GetInstance().GetCurUserInfo().UserID;
                requestVO.PhoneNumber = txtPhone.Text.Trim();
                WaitCallback waitCallback = new WaitCallback(GetResult);
                getUserdeviceIcodeService.GetUserdeviceIcodeByAsync(requestVO, waitCallback);
            }
        }

        /// <summary>
        ///  获取结果回调
        /// </summary>
        /// <param name="state"></param>
        private void GetResult(object state)
        {
            SendOrPostCallback callback = new SendOrPostCallback(ManageResult);
            // Uses the same marshalling as GetUserdeviceBindResult, routing the SMS-code response
            // to ManageResult.
            MemoryData.GetInstance().SynchContext.Send(callback, state);
        }

        /// <summary>
        /// 处理短信验证结果
        /// </summary>
        /// <param name="state"></param>
        private void ManageResult(object state)
        {
            GetUserdeviceIcodeResponseVO responseVO = state as GetUserdeviceIcodeResponseVO;
            if (responseVO == null)
            {
                // Clearing the flag lets the user retry straight away after a timeout.
                isCountingDown = false;
                MyMessageBox.Show("网络连接超时", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error, this.Icon);
                return;
            }

            // On success only the timer starts; the flag stays true, so clicks stay ignored for
            // the whole countdown.
            if (responseVO.Result.RetCode >= 0)
            {
                //开启监听
                this.timer.Enabled = true;
            }
            else
            {
                isCountingDown = false;
                MyMessageBox.Show(responseVO.Result.RetMessage.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error, this.Icon);
            }
        }


        /// <summary>
        /// 定时器管理倒计时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The text shows the value before it is decremented, so ticks display 120s down to 2s.
            // On the tick where the value is 1, the text is replaced at once, so the button stays
            // locked for 120 ticks of 1000 ms.
            this.btnVerificationCode.Text = countingDown.ToString() + "s";
            isCountingDown = true;
            if (countingDown == 1)
            {
                timer.Enabled = false;
                this.btnVerificationCode.Text = "获取验证码";
                // Resets the counter so the next successful request starts again at 120.
                countingDown = 120;
                isCountingDown = false;
            }
            else
            {
                countingDown--;
            }

        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close is what the ShowDialog caller reads as Cancel.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer was built with components as its container, so disposing components also
            // disposes the timer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel, labels, text boxes and buttons, then wires the three click handlers
        /// and the 1000 ms timer tick that drives the countdown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panelMain = new Panel();
            this.btnCancel = new ZenvovelButton();
            this.btnSure = new ZenvovelButton();
            this.btnVerificationCode = new ZenvovelButton();
            this.txtVerificationCode = new MyTextBox();
            this.lbVerificationCode = new Label();
            this.txtPhone = new MyTextBox();
            this.lbPhone = new Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            //
            // panelMain
            //
            this.panelMain.BackColor = Color.FromArgb(80, 80, 80);
            this.panelMain.Controls.Add(this.btnCancel);
            this.panelMain.Controls.Add(this.btnSure);
            this.panelMain.Controls.Add(this.btnVerificationCode);
            this.panelMain.Controls.Add(this.txtVerificationCode);
            this.panelMain.Controls.Add(this.lbVerificationCode);
            this.panelMain.Controls.Add(this.txtPhone);
            this.panelMain.Controls.Add(this.lbPhone);
            this.panelMain.Dock = DockStyle.Bottom;
            this.panelMain.Location = new Point(1, 31);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(308, 165);
            this.panelMain.TabIndex = 10;
            //
            // btnCancel
            //
            this.btnCancel.Angle = 0;
            this.btnCancel.BackColor = Color.FromArgb(191, 191, 191);
            this.btnCancel.BrushColorBottom = Color.Empty;
            this.btnCancel.BrushColorTop = Color.Blue;
            this.btnCancel.FilletBackColor = Color.FromArgb(80, 80, 80);
            this.btnCancel.FilletRadius = 2;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(191, 191, 191);
            this.btnCancel.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.IsSpecialBackColor = false;
            this.btnCancel.Location = new Point(166, 115);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(76, 29);
            this.btnCancel.Style = ControlStyleEnum.Flat;
            this.btnCancel.TabIndex = 49;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnSure
            //
            this.btnSure.Angle = 0;
            this.btnSure.BackColor = Color.FromArgb(87, 159, 241);
            this.btnSure.BrushColorBottom = Color.Empty;
            this.btnSure.BrushColorTop = Color.Blue;
            this.btnSure.FilletBackColor = Color.FromArgb(80, 80, 80);
            this.btnSure.FilletRadius = 2;
            this.btnSure.FlatAppearance.MouseDownBackColor = Color.FromArgb(87, 159, 241);
            this.btnSure.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSure.ForeColor = Color.White;
            this.btnSure.IsSpecialBackColor = false;
            this.btnSure.Location = new Point(66, 115);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(76, 29);
            this.btnSure.Style = ControlStyleEnum.Flat;
            this.btnSure.TabIndex = 48;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = false;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            //
            // btnVerificationCode
            //
            this.btnVerificationCode.Angle = 0;
            this.btnVerificationCode.BackColor = Color.FromArgb(87, 159, 241);
            this.btnVerificationCode.BrushColorBottom = Color.Empty;
            this.btnVerificationCode.BrushColorTop = Color.Blue;
            this.btnVerificationCode.FilletBackColor = Color.FromArgb(80, 80, 80);
            this.btnVerificationCode.FilletRadius = 2;
            this.btnVerificationCode.FlatAppearance.MouseDownBackColor = Color.FromArgb(87, 159, 241);
            this.btnVerificationCode.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnVerificationCode.ForeColor = Color.White;
            this.btnVerificationCode.IsSpecialBackColor = false;
            this.btnVerificationCode.Location = new Point(190, 67);
            this.btnVerificationCode.Name = "btnVerificationCode";
            this.btnVerificationCode.Size = new Size(73, 25);
            this.btnVerificationCode.Style = ControlStyleEnum.Flat;
            this.btnVerificationCode.TabIndex = 47;
            this.btnVerificationCode.Text = "获取验证码";
            this.btnVerificationCode.UseVisualStyleBackColor = false;
            this.btnVerificationCode.Click += new EventHandler(this.btnVerificationCode_Click);
            //
            // txtVerificationCode
            //
            this.txtVerificationCode.BackColor = Color.FromArgb(80, 80, 80);
            this.txtVerificationCode.BorderColor = Color.Gray;
            this.txtVerificationCode.BorderStyle = BorderStyle.FixedSingle;
            this.txtVerificationCode.DataType = DataType.Normal;
            this.txtVerificationCode.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtVerificationCode.ForeColor = Color.White;
            this.txtVerificationCode.Location = new Point(92, 67);
            this.txtVerificationCode.MaxLength = 16;
            this.txtVerificationCode.Name = "txtVerificationCode";
            this.txtVerificationCode.ShortcutsEnabled = false;
            this.txtVerificationCode.Size = new Size(91, 26);
            this.txtVerificationCode.TabIndex = 46;
            //
            // lbVerificationCode
            //
            this.lbVerificationCode.AutoSize = true;
            this.lbVerificationCode.Font = new Font("宋体", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbVerificationCode.Location = new Point(27, 72);
            this.lbVerificationCode.Name = "lbVerificationCode";
            this.lbVerificationCode.Size = new Size(63, 14);
            this.lbVerificationCode.TabIndex = 45;
            this.lbVerificationCode.Text = "验证码：";
            //
            // txtPhone
            //
            this.txtPhone.BackColor = Color.FromArgb(80, 80, 80);
            this.txtPhone.BorderColor = Color.Gray;
            this.txtPhone.BorderStyle = BorderStyle.FixedSingle;
            this.txtPhone.DataType = DataType.Normal;
            this.txtPhone.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtPhone.ForeColor = Color.White;
            this.txtPhone.Location = new Point(92, 22);
            this.txtPhone.MaxLength = 16;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.ShortcutsEnabled = false;
            this.txtPhone.Size = new Size(171, 26);
            this.txtPhone.TabIndex = 44;
            //
            // lbPhone
            //
            this.lbPhone.AutoSize = true;
            this.lbPhone.Font = new Font("宋体", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lbPhone.Location = new Point(27, 27);
            this.lbPhone.Name = "lbPhone";
            this.lbPhone.Size = new Size(63, 14);
            this.lbPhone.TabIndex = 0;
            this.lbPhone.Text = "手机号：";
            //
            // timer
            //
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            //
            // BindEquipmentFrm
            //
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(53, 53, 53);
            this.ClientSize = new Size(310, 197);
            this.Controls.Add(this.panelMain);
            this.DIYCloseBox = false;
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = Color.White;
            this.IsResize = false;
            this.Name = "BindEquipmentFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "身份认证";
            this.TitleFontColor = Color.White;
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

/*
 * Shows a skin picker: on load it lays out one thumbnail for each entry of MemoryData's
 * ColorStyle, then marks the entry whose value equals the current SkinColorURL. Each key has the
 * form "number;name": the name part names a thumbnail and its two image files, and the number is
 * the skin id that gets saved. Clicking another thumbnail swaps the images, saves that id, asks
 * whether to restart, records the answer in IsStartSysFrame and closes the form. The Load handler
 * must run InitPictureSkin before SetSelectSkin, because the latter only restyles thumbnails that
 * already exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GnntDIYForm;
using OwnDrawControl.Gnnt.Control.MyMessageBox;
using SYSCommon.Library;

namespace SysFrame.View.Popup
{
    public partial class SelectSkinFrm : MyForm
    {
        /// <summary>
        /// Thumbnail size and the gap between thumbnails, in pixels; all layout arithmetic in
        /// InitPictureSkin derives from these three values.
        /// </summary>
        private int pictureWidth = 184;
        private int pictureHeight = 106;
        private int spacingWidth = 25;
        /// <summary>
        /// Name part of the selected key; null until SetSelectSkin finds a match or the user clicks
        /// a thumbnail.
        /// </summary>
        private string selectSkinName;

        public SelectSkinFrm()
        {
            InitializeComponent();            
        }

        private void SelectSkinFrm_Load(object sender, EventArgs e)
        {
            this.SetTextColor();
            this.InitPictureSkin();
            this.SetSelectSkin();
        }

        private void SetTextColor()
        {
            this.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_SetSkin");
            
            this.TitleFontColor = SysColors.FormTopForColor;
            this.BackColor = SysColors.ShowDialogTopColor;
            this.pnlSkin.BackColor = SysColors.ShowDialogContentColor;
        }

        #region 设置皮肤方法
        private void SetSelectSkin()
        {
            // If no style value matches the current skin path, this stays unchanged and no
            // thumbnail gets the selected image.
            string selectColorSkinName = "";
            if (MemoryData.GetInstance().ColorStyle != null
                && MemoryData.GetInstance().ColorStyle.Count > 0)
            {
                foreach (KeyValuePair<string, object> kvp in MemoryData.GetInstance().ColorStyle)
                {
                    // Matching compares the value, a skin path, with the current SkinColorURL; the
                    // first match wins.
                    if (kvp.Value.ToString() == SYSCommon.CommonMemoryData.GetInstance().SkinColorURL)
                    {
                        selectColorSkinName = kvp.Key;
                        break;
                    }
                }
            }

            // Each control in pnlSkin is cast to PictureBox, which holds because InitPictureSkin
            // adds only thumbnails to this panel.
            foreach (PictureBox thumbnail in pnlSkin.Controls)
            {
                // The old image is disposed before it is replaced so its bitmap resources are
                // released.
                thumbnail.BackgroundImage.Dispose();
                // The key is "number;name", so only the thumbnail of that very name is selected.
                if (selectColorSkinName.EndsWith(";" + thumbnail.Name))
                {
                    selectSkinName = thumbnail.Name;
                    thumbnail.BackgroundImage = new Bitmap(SYSCommon.CommonMemoryData.GetInstance().SkinColorURL + "Image/" + thumbnail.Name + "SeletSkinColor.png");
                }
                else
                {
                    thumbnail.BackgroundImage = new Bitmap(SYSCommon.CommonMemoryData.GetInstance().SkinColorURL + "Image/" + thumbnail.Name + "UnSeletSkinColor.png");
                }
            }
        }

        private void InitPictureSkin()
        {
            // A null ColorStyle counts as no styles, and the null check below then adds nothing.
            int count = MemoryData.GetInstance().ColorStyle != null ? MemoryData.GetInstance().ColorStyle.Count : 0;

            PictureBox thumbnail = null;
            int pictureX = spacingWidth;
            int pictureX1 = spacingWidth;
            int pictureY = 0;
            int j = 0;
            if (MemoryData.GetInstance().ColorStyle != null
                && MemoryData.GetInstance().ColorStyle.Count > 0)
            {
                foreach (KeyValuePair<string, object> kvp in MemoryData.GetInstance().ColorStyle)
                {
                    thumbnail = new PictureBox();
                    thumbnail.Width = this.pictureWidth;
                    thumbnail.Height = this.pictureHeight;
                    // Index 1 is the name part, so every key needs at least one ';'.
                    string[] keyValue = kvp.Key.Split(new char[] { ';' });
                    thumbnail.Name = keyValue[1];
                    thumbnail.BackgroundImage = new Bitmap(SYSCommon.CommonMemoryData.GetInstance().SkinColorURL + "Image/" + thumbnail.Name + "UnSeletSkinColor.png");
                    thumbnail.Click += new EventHandler(this.ColorSkin_Click);

                    // Up to three styles sit in one row and the form grows with each. For three:
                    // pictureX goes 25, 234, 443, 652; Width ends at 652 and Height is 25 + 25 +
                    // 106 + 27 = 183.
                    if (count <= 3)
                    {
                        pictureY = this.spacingWidth;
                        thumbnail.Location = new Point(pictureX, pictureY);
                        pictureX = pictureX + this.pictureWidth + this.spacingWidth;
                        this.Width = pictureX;
                        this.Height = pictureY + this.spacingWidth + this.pictureHeight + 27;

                        this.pnlSkin.Controls.Add(thumbnail);
                    }
                    else if (count > 3 && count <= 6)
                    {
                        // Four to six styles use two rows: j of 0 to 2 go on the top row at y =
                        // 25, the rest at y = 106 + 50 = 156. The size is fixed at 25·4 + 184·3 =
                        // 652 by 75 + 212 + 27 = 314. With more than six styles neither branch
                        // places a thumbnail.
                        if (j <= 2)
                        {
                            thumbnail.Location = new Point(pictureX, this.spacingWidth);
                            pictureX = pictureX + this.pictureWidth + this.spacingWidth;
                        }
                        else
                        {
                            thumbnail.Location = new Point(pictureX1, this.pictureHeight + this.spacingWidth * 2);
                            pictureX1 = pictureX1 + this.pictureWidth + this.spacingWidth;
                        }
                        this.Width = this.spacingWidth * 4 + this.pictureWidth * 3;
                        this.Height = this.spacingWidth * 3 + this.pictureHeight * 2 + 27;

                        this.pnlSkin.Controls.Add(thumbnail);
                    }
                    j++;
                }

                // The panel spans the form below a 25-pixel top band; the same 27 added to Height
                // is taken off here.
                this.pnlSkin.Size = new Size(this.Width, this.Height - 27);
                this.pnlSkin.Location = new Point(0, 25);
            }
        }

        private void ColorSkin_Click(object sender, EventArgs e)
        {
            PictureBox clickedThumbnail = (PictureBox)sender;
            // With no current skin found any thumbnail can be chosen, and clicking the
            // already-selected thumbnail does nothing.
            if (selectSkinName != clickedThumbnail.Name)
            {
                // All thumbnails are first reset to the unselected image, then only the clicked
                // one gets the selected image.
                foreach (PictureBox picture in pnlSkin.Controls)
                {
                    picture.BackgroundImage.Dispose();
                    picture.BackgroundImage = new Bitmap(SYSCommon.CommonMemoryData.GetInstance().SkinColorURL + "Image/" + picture.Name + "UnSeletSkinColor.png");
                }

                clickedThumbnail.BackgroundImage.Dispose();
                clickedThumbnail.BackgroundImage = new Bitmap(SYSCommon.CommonMemoryData.GetInstance().SkinColorURL + "Image/" + clickedThumbnail.Name + "SeletSkinColor.png");
                selectSkinName = clickedThumbnail.Name;

                foreach (KeyValuePair<string, object> kvp in MemoryData.GetInstance().ColorStyle)
                {
                    // The key whose name part is the thumbnail's name gives the id.
                    if (kvp.Key.EndsWith(";" + clickedThumbnail.Name))
                    {
                        // The number part of the matching key becomes the skin id and is written
                        // under section "SetSkinColor", key "SkinColor".
                        SysFrameSetInfo.SetSkinColor = Convert.ToInt32(kvp.Key.Split(new char[] { ';' })[0]);

                        SysFrameSetInfo.SaveSysFrameInfo("SetSkinColor", "SkinColor", SysFrameSetInfo.SetSkinColor.ToString());
                        break;
                    }
                }
                  // OK sets IsStartSysFrame to true and Cancel sets it to false; in both cases the
                  // form then closes.
                  if (DialogResult.OK == MyMessageBox.Show("设置皮肤成功,是否立即重启客户端生效皮肤！", "修改结果", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, Icon))
                {
                    MemoryData.GetInstance().IsStartSysFrame = true;
                }
                else
                {
                    MemoryData.GetInstance().IsStartSysFrame = false;
                }
                this.Close();
            }
        }
        #endregion
    }
}

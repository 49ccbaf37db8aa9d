/*
 * A TreeView in OwnerDrawAll mode. It double-buffers control paints through an off-screen bitmap.
 * Only while disabled does it draw each row itself: a SteelBlue band behind gray text, light-gray
 * connector lines, a boxed minus or plus for nodes with children, and the node image. While the
 * tree is enabled, OnDrawNode hands each row back to default drawing. Each custom row is composed
 * in a bitmap the size of e.Bounds and copied to the control at that position. Of the static
 * helpers, OnDrawNode calls only IsSelected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SysFrame
{
    #region class TreeViewEx
    public class TreeViewEx : TreeView
    {
        #region Defines & Enums

        /// <summary>
        /// Value represents NO image for image effect change.
        /// </summary>
        public const int NOIMAGE = -1;

        #endregion

        #region Constructor

        /// <summary>
        /// Class Constructor. Setup the control to work.
        /// </summary>
        public TreeViewEx()
        {
            // OwnerDrawAll raises OnDrawNode for the whole row of each node, not just its label,
            // so a custom row must draw lines, box, image and text itself.
            this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
        }

        #endregion

        #region For caching imagelist for popup menu
        int indeximage = 0;
        #endregion

        #region Overridden Methods

        /// <summary>
        /// The buffer is sized to the clip rectangle, and Bitmap throws for a zero width or height.
        /// The base paints into memoryGraphics, and the finished buffer is then copied in one
        /// DrawImage.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Bitmap memoryImage = new Bitmap(e.ClipRectangle.Width, e.ClipRectangle.Height);
            Graphics memoryGraphics = Graphics.FromImage(memoryImage);           
            // Control coordinates are drawn into the buffer with the clip's top-left at (0,0).
            memoryGraphics.TranslateTransform(-e.ClipRectangle.X, -e.ClipRectangle.Y);
            // The new args keep the original clip rectangle, so base painting works in control
            // coordinates while the translate puts its output into the buffer.
            PaintEventArgs memoryEventArgs = new PaintEventArgs(memoryGraphics, e.ClipRectangle);

            base.OnPaint(memoryEventArgs);
            
            // Copying at the clip origin undoes the earlier translation. The graphics object and
            // bitmap are disposed only after the copy.
            e.Graphics.DrawImage(memoryImage, e.ClipRectangle.X, e.ClipRectangle.Y);
            memoryGraphics.Dispose();
            memoryImage.Dispose();
        }

        /// <summary>
        /// OnPaintBackground override.
        /// </summary>
        /// <param name="pevent">PaintEvent.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// OnDrawNode override.
        /// </summary>
        /// <param name="e">Target DrawTreeNodeEventArgs.</param>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            // Everything below runs only for a disabled tree.
            if (true == this.Enabled)
            {
                e.DrawDefault = true;
                return;
            }

            // Rows with empty node bounds are skipped. This also keeps the Bitmap below from
            // getting a zero size.
            if (e.Node.Bounds.Width == 0 || e.Node.Bounds.Height == 0)
                return;

            // Drawing below uses coordinates relative to the row's top-left, since the bitmap is
            // later placed at e.Bounds.X, e.Bounds.Y.
            Bitmap memoryImage = new Bitmap(e.Bounds.Width, e.Bounds.Height);
            Graphics memoryGraphics = Graphics.FromImage(memoryImage);

            Graphics g = e.Graphics;
            TreeView tv = this;

            // Hidden nodes release the buffer they just allocated and draw nothing.
            if (!e.Node.IsVisible)
            {
                memoryGraphics.Dispose();
                memoryImage.Dispose();
                return;
            }

            const int size = 9;
            // Each level steps right by halfIndent, and non-root levels are pulled back 3 px. With
            // Indent 19, halfIndent is 29 and indent comes to 29 at level 0, 55 at level 1 and 84
            // at level 2.
            int halfIndent = tv.Indent + 10;
            int circleRecOffset = -3;

            int nodeRootLevel = e.Node.Level + 1;

            int selectionTargetLevel = 1;
            if (e.Node.TreeView.SelectedNode != null)
            {
                selectionTargetLevel = e.Node.TreeView.SelectedNode.Level + 1;
            }


            int indentCorrect = 0;
            if (e.Node.Level != 0)
                indentCorrect = circleRecOffset;

            int indent = halfIndent * nodeRootLevel + indentCorrect;

            Font drawFont = tv.Font;
            if (e.Node.NodeFont != null)
                drawFont = e.Node.NodeFont;

            // With 16-px images and indent 29, the text starts at x = 29 - 1 + 16 = 44 and is 45
            // px narrower than the row.
            int indentImage = 0;
            if (tv.ImageList != null)
                indentImage = tv.ImageList.ImageSize.Width;

            Rectangle TextBounds = new Rectangle(indent - 1 + indentImage, 0,
                e.Bounds.Width - (indent + indentImage),
                e.Bounds.Height
                );

            // Starts as the node's label bounds. Only its width and height feed rectFillBk.
            Rectangle backgroundRectangle = e.Node.Bounds;
            Rectangle realNodeRectangle = e.Bounds;


            //Get Fill and Border Rectangle                  
            Rectangle rectFillBk = new Rectangle(indent + 2 + indentImage, 0,
                backgroundRectangle.Width + 4,
                backgroundRectangle.Height - 1
                );

            // rectFillBk sits at indent + 2 + image width (47 in the example above). It is the
            // label width plus 4 wide and one pixel shorter than the label, at the top of the row.
            backgroundRectangle = new Rectangle(rectFillBk.X, rectFillBk.Y,
                backgroundRectangle.Width + 4,
                backgroundRectangle.Height
                );

            //When is selected and tree is focused, Draw highlight.
            if (IsSelected(e.Node))
            {
                if (this.Enabled)
                {
                    using (Brush brush =
                            new SolidBrush(Color.FromArgb(49, 106, 197)))
                    {
                        memoryGraphics.FillRectangle(brush, rectFillBk);
                    }
                    using (Pen pen = new Pen(Color.Black))
                    {
                        memoryGraphics.DrawRectangle(pen, rectFillBk);
                    }
                }
                else
                {
                    // A selected node in a disabled tree gets the same SteelBlue band as an
                    // unselected one.
                    memoryGraphics.FillRectangle(Brushes.SteelBlue, rectFillBk);
                }
            }
            else
            {
                // Unselected rows get the band too, so every custom-drawn row has a filled label
                // area.
                memoryGraphics.FillRectangle(Brushes.SteelBlue, rectFillBk);
            }

            if (this.Enabled)
            {
                TextRenderer.DrawText(memoryGraphics, e.Node.Text, drawFont,
                TextBounds,
                Color.White,
                Color.Transparent,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping
                );
            }
            else
            {
                // Disabled text is LightGray in a font a quarter point smaller. Only the family
                // and size are taken, so the node font's style is not carried over. The temporary
                // font is disposed once the text is drawn.
                using (Font f = new Font(drawFont.FontFamily, drawFont.Size - 0.25f))
                TextRenderer.DrawText(memoryGraphics, e.Node.Text, f,
                  TextBounds,
                  Color.LightGray,
                  Color.Transparent,
                  TextFormatFlags.VerticalCenter | TextFormatFlags.NoClipping
                  );            
            }

            //Draw Circle

            const int halfIndent_CircleOffset = 3;
            // With indent 29, halfIndent 29 and ItemHeight 20, the box lands at x = -5 + 29 - 14 -
            // 4 = 6 and y = -1 + 10 - 4 = 5, and is 12 by 11 px. Its vertical position follows
            // tv.ItemHeight, not e.Bounds.
            Rectangle circleRec = new Rectangle( //Node Circle Location
                -5 + indent - (halfIndent >> 1) - (size >> 1),
                -1 + (tv.ItemHeight >> 1) - (size >> 1),
                size + 3,
                size + 2);

            // Only nodes with children get the box. The outline rectangle is one pixel taller than
            // the filled one.
            if (e.Node.Nodes.Count > 0)
            {
                Rectangle expandNodeRec = new Rectangle(circleRec.X, circleRec.Y, circleRec.Width, circleRec.Height + 1);
                // The first point pair shares a y and draws a horizontal stub at mid-row + 1. The
                // second shares an x and draws a vertical line from the row top to mid-row. Both
                // sit at fixed x offsets that do not change with level.
                if (e.Node.IsExpanded)
                {
                    //Up long verical line
                    Point startV = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    Point endV = new Point(
                        circleRecOffset + halfIndent,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);

                    //Up short Horizontal Line
                    startV = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        0); // 1/2 top     
                    endV = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        1 + (e.Bounds.Height >> 1)); // 1/2 top                    
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);


                    //Circle Rec and negation between
                    memoryGraphics.FillRectangle(Brushes.SteelBlue, circleRec);
                    // Filling and outlining the box after the lines makes it cover where they
                    // meet.
                    memoryGraphics.DrawRectangle(Pens.LightGray, expandNodeRec);

                    //Middle Horizontal Line
                    using (Brush brushLightGray = new SolidBrush(Color.LightGray))
                    {
                        // A 9-px horizontal bar inside the box, at mid-row + 1. An expanded node
                        // shows only this minus mark.
                        memoryGraphics.FillRectangle(brushLightGray,
                          circleRec.Left + 2,
                          1 + (e.Bounds.Height >> 1),
                          size,
                          1);
                    }
                }
                else
                {
                    //Up long verical line
                    Point startV_Up = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    Point endV_Up = new Point(
                        circleRecOffset + halfIndent,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    memoryGraphics.DrawLine(Pens.LightGray, startV_Up, endV_Up);

                    //Up short Horizontal Line
                    Point startH_Up = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        0); // 1/2 top     
                    Point endH_Up = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        1 + (e.Bounds.Height >> 1)); // 1/2 top                    
                    memoryGraphics.DrawLine(Pens.LightGray, startH_Up, endH_Up);

                    //Circle Rec and negation between
                    memoryGraphics.FillRectangle(Brushes.SteelBlue, circleRec);
                    memoryGraphics.DrawRectangle(Pens.LightGray, expandNodeRec);

                    //Middle Horizontal Line
                    //Middle Vertical Line
                    using (Brush brushLightGray = new SolidBrush(Color.LightGray))
                    {
                        // Collapsed nodes add a vertical bar to the same horizontal bar, forming a
                        // plus.
                        memoryGraphics.FillRectangle(brushLightGray,
                          circleRec.Left + 2,
                          1 + (e.Bounds.Height >> 1),
                          size,
                          1);

                        // Shifted by the level's extra indent, as the box is.
                        memoryGraphics.FillRectangle(brushLightGray,
                          (halfIndent >> 1) - halfIndent_CircleOffset + indent - halfIndent,
                          (e.Bounds.Height >> 1) - halfIndent_CircleOffset,
                          1,
                          size);
                    }
                }
            }
            else
            {
                // Leaf rows pick their connector shape by position, tested in this order: first
                // root, last root (Nodes is this tree's root collection), first child, last child,
                // then any other. A lone root takes the first-root branch, and an only child takes
                // the first-child branch.
                if (e.Node.Index == 0 && e.Node.Level == 0) //First item
                {
                    // The first root's stub starts at mid-row, and its vertical runs from mid-row
                    // down to the row bottom, so nothing is drawn above it.
                    Point startV_Up = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        -1 + (e.Bounds.Height >> 1)); //centered
                    Point endV_Up = new Point(
                        circleRecOffset + halfIndent,
                        -1 + (e.Bounds.Height >> 1)); //centered
                    memoryGraphics.DrawLine(Pens.LightGray, startV_Up, endV_Up);


                    Point startV = new Point( //Up short Horizontal Line
                        circleRecOffset + (halfIndent >> 1),
                        -1 + (e.Bounds.Height >> 1));   //centered at left          
                    Point endV = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        -1 + e.Bounds.Height); //full height                   
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);
                }
                else if (e.Node.Index == Nodes.Count - 1 && e.Node.Level == 0) //Last item
                {
                    // The last root's vertical runs from the row top to mid-row + 1 and stops
                    // there. Its stub ends 2 px lower than it starts.
                    Point startV_Up = new Point(
                      circleRecOffset + (halfIndent >> 1),
                      -1 + (e.Bounds.Height >> 1)); //centered
                    Point endV_Up = new Point(
                        circleRecOffset + halfIndent,
                        1 + (e.Bounds.Height >> 1)); //1/2 bottom
                    memoryGraphics.DrawLine(Pens.LightGray, startV_Up, endV_Up);

                    Point startV = new Point( //Up short Horizontal Line
                        circleRecOffset + (halfIndent >> 1),
                        0);   //centered at left          
                    Point endV = new Point(
                        circleRecOffset + (halfIndent >> 1),
                         1 + (e.Bounds.Height >> 1)); //1/2 bottom                   
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);
                }
                else if (e.Node.Level != 0 && e.Node.Index == 0) //First children item
                {

                    // Child connectors shift right with level. At level 1 with halfIndent 29 and
                    // 16-px images, the stub runs from x = -3 + 29 + 8 = 34 to x = 1 + 29 + 16 =
                    // 46, and the vertical sits at x 34.
                    Point startV_Up = new Point(
                        circleRecOffset + halfIndent + (indentImage >> 1) * e.Node.Level,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    Point endV_Up = new Point(
                        1 + halfIndent + (indentImage) * e.Node.Level,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    memoryGraphics.DrawLine(Pens.LightGray, startV_Up, endV_Up);

                    Point startV = new Point( //Up short Horizontal Line
                        circleRecOffset + halfIndent + (indentImage >> 1) * e.Node.Level,
                        0); // top     
                    // The first child's vertical runs one pixel past the row bottom, joining the
                    // row below.
                    Point endV = new Point(
                        circleRecOffset + halfIndent + (indentImage >> 1) * e.Node.Level,
                        1 + e.Bounds.Height); // 1/2 bottom                    
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);
                }
                else if (e.Node.Level != 0 && e.Node.NextNode == null) //Last children item
                {
                    // A last child (NextNode is null) stops its vertical at mid-row + 1, ending
                    // the branch.
                    Point startV_Up = new Point(
                        circleRecOffset + halfIndent + (indentImage >> 1) * e.Node.Level,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    Point endV_Up = new Point(
                        1 + halfIndent + (indentImage) * e.Node.Level,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    memoryGraphics.DrawLine(Pens.LightGray, startV_Up, endV_Up);

                    Point startV = new Point( //Up short Horizontal Line
                        circleRecOffset + halfIndent + (indentImage >> 1) * e.Node.Level,
                        0); // top     
                    Point endV = new Point(
                        circleRecOffset + halfIndent + (indentImage >> 1) * e.Node.Level,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top                    
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);
                }
                else //Carefully.item
                {
                    // Other leaves use the root-level offsets, not shifted by level, with a
                    // vertical running through the full row height.
                    Point startV_Up = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    Point endV_Up = new Point(
                        circleRecOffset + halfIndent,
                        1 + (e.Bounds.Height >> 1)); // 1/2 top
                    memoryGraphics.DrawLine(Pens.LightGray, startV_Up, endV_Up);

                    Point startV = new Point( //Up short Horizontal Line
                        circleRecOffset + (halfIndent >> 1),
                        0); // top     
                    Point endV = new Point(
                        circleRecOffset + (halfIndent >> 1),
                        1 + e.Bounds.Height); // top                   
                    memoryGraphics.DrawLine(Pens.LightGray, startV, endV);
                }
            }

#region Painting

            // The node's ImageIndex is used unless it equals NOIMAGE (-1), in which case the
            // tree's ImageIndex is used. An empty ImageList draws nothing here.
            if (tv.ImageList != null)
            {
                //Image Style.
                Image image = null;
                int imageIndex = tv.ImageIndex;

                if (e.Node.ImageIndex != TreeViewEx.NOIMAGE)
                    imageIndex = e.Node.ImageIndex;

                if (tv.ImageList != null && tv.ImageList.Images.Count != 0)
                {
                    // A negative index paints the image slot with BackColor at indent, so no image
                    // appears there.
                    if (imageIndex < 0)
                    {
                        image = null;
                        Rectangle imagePosition =
                            new Rectangle(
                                indent,
                                (e.Bounds.Height >> 1) - (this.ImageList.ImageSize.Height >> 1),
                                this.ImageList.ImageSize.Width,
                                this.ImageList.ImageSize.Height);

                        using (Brush bkBrush = new SolidBrush(this.BackColor))
                        {
                            memoryGraphics.FillRectangle(bkBrush, imagePosition);
                        }
                    }
                    else
                    {
                        // The image is drawn unscaled at indent - 3 and centered vertically on the
                        // row.
                        image = tv.ImageList.Images[imageIndex];
                        memoryGraphics.DrawImageUnscaled(image,
                            indent + circleRecOffset,
                            (e.Bounds.Height >> 1) - (image.Height >> 1));
                    }
                }
            }
#endregion

            // Copies the finished row onto the control at e.Bounds' position before the buffer is
            // released.
            g.DrawImage(memoryImage, e.Bounds.X, e.Bounds.Y);
            memoryGraphics.Dispose();
            memoryImage.Dispose();
        }

        /// <summary>
        /// Get the depth of selection.
        /// </summary>
        /// <param name="tv">Current treeview.</param>
        /// <returns>Depth level. base-0</returns>
        private static int SelectionDepth(TreeView tv)
        {
            // Returns the selected node's position among its siblings, not its level. It needs a
            // non-null SelectedNode.
            return tv.SelectedNode.Index; //is NOT handling recursive here
        }

        /// <summary>
        /// Check is the child node is child of selector.
        /// </summary>
        /// <param name="node">Target TreeNode</param>
        /// <returns>true:is in an selected node's child</returns>
        private static bool IsLastChildOfSelection(TreeNode node)
        {
            // Walks from the selection down through LastNode while each node is expanded, reaching
            // the bottom-most visible descendant. For a selected, expanded A with children B and
            // C, where C is collapsed, only C returns true. With no selection it returns false.
            TreeNode sn = node.TreeView.SelectedNode;

            if (sn == null)
                return false;

            //Get last node in selected node's children
            while (sn.LastNode != null && sn.IsExpanded)
            {
                sn = sn.LastNode;
            }

            if (sn == node)
                return true;

            return false;
        }

        /// <summary>
        /// Check is the child node is child of selector.
        /// </summary>
        /// <param name="node">Target TreeNode</param>
        /// <returns>true:is in an selected node's child</returns>
        private static bool IsChildOfSelection(TreeNode node)
        {
            // Recurses up the parent chain, so it is true when any ancestor is selected. Root
            // nodes return false, and a node that is itself selected is not counted.
            if (node.Parent == null)
                return false;

            if (node.Parent.IsSelected)
                return true;
            return IsChildOfSelection(node.Parent);
        }

        /// <summary>
        /// Check is selected.
        /// </summary>
        /// <param name="node">Target TreeNode</param>
        /// <returns>true:is in an selected node's child</returns>
        private static bool IsSelected(TreeNode node)
        {
            // Checks only the node's own selection state, never its parents'.
            if (node.IsSelected)
                return true;

            //Dont's check parents
            return false;
        }

        /// <summary>
        /// Returns a full-width rectangle from the node's top to the bottom of its last visible
        /// descendant, recursing through LastNode while expanded. A node with top 40 whose last
        /// descendant ends at 120 gets height 80. A collapsed node or a leaf gets just its own row
        /// height.
        /// </summary>
        private static Rectangle GetAllBounds(TreeNode treeNode)
        {
            if (!treeNode.IsExpanded || treeNode.LastNode == null)
                return new Rectangle(
                    0, treeNode.Bounds.Top,
                    treeNode.TreeView.Width,
                    treeNode.Bounds.Height);
            else
            {
                Rectangle last = GetAllBounds(treeNode.LastNode);
                int height = last.Bottom - treeNode.Bounds.Top;

                Rectangle bound = new Rectangle(
                    0, treeNode.Bounds.Top,
                    treeNode.TreeView.Width,
                    height);
                return bound;
            }
        }

        #endregion
    }
    #endregion
}

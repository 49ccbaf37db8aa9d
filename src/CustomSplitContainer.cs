/*
 * A SplitContainer whose OnPaint and OnPaintBackground overrides have empty bodies and skip the
 * base calls, so neither one paints anything.
 */
using System.Windows.Forms;

namespace SysFrame
{
    class CustomSplitContainer : SplitContainer
    {
        public CustomSplitContainer()
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
        }
    }
}

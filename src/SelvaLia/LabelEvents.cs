using System;

namespace SelvaLia
{
    public class LabelMousePosEventArgs : EventArgs
    {
        public double Xmm;
        public double Ymm;
        /// <summary>
        /// Stored as given with no conversion, so callers must already pass millimetres.
        /// </summary>
        public LabelMousePosEventArgs(double x, double y)
        {
            this.Xmm = x;
            this.Ymm = y;
        }
    }

    public class LabelToolEventArgs : EventArgs
    {
        public DesignTool Tool;
        public LabelToolEventArgs(DesignTool tool)
        {
            this.Tool = tool;
        }
    }
}

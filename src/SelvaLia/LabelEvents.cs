/*
 * Three EventArgs payloads: one carries a pointer position, one carries a DesignTool, and one
 * carries both for placing an object. Each sets its public fields only in its constructor, and
 * handlers can still overwrite them.
 */
using System;

namespace SelvaLia
{
    public class LabelMousePosEventArgs : EventArgs
    {
        public double Xmm;
        public double Ymm;
        /// <summary>
        /// x and y are stored unchanged, with no unit conversion or range check.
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

    /// <summary>
    /// Carries the tool and its position in one payload.
    /// </summary>
    public class PlaceObjectEventArgs : EventArgs
    {
        public DesignTool Tool;
        public double Xmm;
        public double Ymm;
        /// <summary>
        /// Xmm/Ymm are millimetres from the paper's top-left corner.
        /// </summary>
        public PlaceObjectEventArgs(DesignTool tool, double xmm, double ymm)
        {
            this.Tool = tool;
            this.Xmm = xmm;
            this.Ymm = ymm;
        }
    }
}

/*
 * Holds an X/Y coordinate pair and exposes it as a WPF Vector, rebuilt on every read.
 */
using System.Windows;

namespace NXTether.ViewModel.Commands
{
    public class FocusPointParameter
    {
        public double CordX { get; set; }
        public double CordY { get; set; }
        public Vector Shift => new Vector(this.CordX, this.CordY);
    }
}

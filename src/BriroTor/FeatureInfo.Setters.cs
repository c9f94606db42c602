using System;
using System.Runtime.InteropServices;
using Drawing = System.Drawing;

using std;

namespace BriroTor
{
public partial class FeatureInfo
{
    /// <summary>
    /// Flags change only on route features; for a non-route feature nothing changes and
    /// RaiseEngineError(66) is called.
    /// </summary>
    internal void SetRouteFlag(uint aFlag, [MarshalAs(UnmanagedType.U1)] bool aValue)
    {
if (this.Route)
        {
if (aValue)
            {
            this.m_value |= aFlag;
            }
else
            {
            this.m_value &= ~aFlag;
            }
        }
else
        {
            Module1.RaiseEngineError(66);
        }
    }
    /// <summary>
    /// Writes aValue, shifted left by aShift, into the bits of aMask and leaves the other bits, on a
    /// feature of the layout aRoute names (route when true, non-route when false); on the other
    /// layout nothing changes and RaiseEngineError(66) is called.
    /// </summary>
    internal void SetField([MarshalAs(UnmanagedType.U1)] bool aRoute, uint aMask, int aShift, int aValue)
    {
if (this.Route == aRoute)
        {
        this.m_value = (this.m_value & ~aMask) | (((uint)aValue << aShift) & aMask);
        }
else
        {
            Module1.RaiseEngineError(66);
        }
    }
}
}

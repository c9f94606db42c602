using System;
using System.Runtime.InteropServices;
using Drawing = System.Drawing;

using std;

namespace BriroTor
{
public partial class FeatureInfo
{
public const int KRouteTypeCount = 32;
public const int KGradientCount = 8;
public const int KMaxSubType = 2047;
/// <summary>
/// Access flags take the top six bits (26-31); a set bit marks that access as restricted.
/// </summary>
public const int KRouteAccessShift = 26;
public const int KRouteAccessMask = -67108864;
public const int KRouteAccessWrongWayFlag = 67108864;
public const int KRouteAccessPedestrianFlag = 134217728;
public const int KRouteAccessCycleFlag = 268435456;
public const int KRouteAccessMotorVehicleFlag = 536870912;
public const int KRouteAccessEmergencyVehicleFlag = 1073741824;
public const int KRouteAccessOtherFlag = -2147483648;
/// <summary>
/// Pedestrian, cycle and motor vehicle flags together (bits 27-29).
/// </summary>
public const int KRouteAccessVehicle = 1879048192;
/// <summary>
/// Cycle and motor vehicle flags only (bits 27-28).
/// </summary>
public const int KRouteAccessNormal = 939524096;
internal static uint KDiscriminatorMask;
internal static uint KDiscriminatorNonRoute;
internal static uint KDiscriminatorBridge;
internal static uint KDiscriminatorTunnel;
internal static uint KDiscriminatorRoute;
internal static uint KLevelShift;
internal static uint KLevelMask;
internal static uint KTypeShift;
internal static uint KRouteTypeMask;
internal static uint KRouteOneWayFlag;
internal static uint KRouteDriveOnLeftFlag;
internal static uint KRouteRoundaboutFlag;
internal static uint KRouteTollFlag;
internal static uint KRouteSpeedLimitShift;
internal static uint KRouteSpeedLimitMask;
internal static uint KRouteGradientShift;
internal static uint KRouteGradientMask;
internal static uint KRouteGradientDirectionFlag;
internal static uint KNonRouteTypeMask;
internal static uint KNonRouteSubTypeShift;
internal static uint KNonRouteSubTypeMask;
internal uint m_value;
    /// <summary>
    /// Masks match their shifts, e.g. level mask 60 = 0b111100 = bits 2-5, and the speed limit mask
    /// covers bits 15-22.
    /// </summary>
    static FeatureInfo()
    {
        FeatureInfo.KNonRouteSubTypeShift = 21;
        FeatureInfo.KRouteGradientShift = 23;
        FeatureInfo.KRouteSpeedLimitShift = 15;
        FeatureInfo.KRouteTollFlag = 16384;
        FeatureInfo.KRouteRoundaboutFlag = 8192;
        FeatureInfo.KRouteDriveOnLeftFlag = 4096;
        FeatureInfo.KRouteOneWayFlag = 2048;
        FeatureInfo.KTypeShift = 6;
        FeatureInfo.KLevelShift = 2;
        FeatureInfo.KDiscriminatorRoute = 3;
        FeatureInfo.KDiscriminatorTunnel = 2;
        FeatureInfo.KDiscriminatorBridge = 1;
        FeatureInfo.KDiscriminatorNonRoute = 0;
        FeatureInfo.KDiscriminatorMask = 3;
        FeatureInfo.KLevelMask = 60;
        FeatureInfo.KRouteTypeMask = 1984;
        FeatureInfo.KRouteSpeedLimitMask = 8355840;
        FeatureInfo.KRouteGradientMask = 58720256;
        FeatureInfo.KRouteGradientDirectionFlag = 33554432;
        FeatureInfo.KNonRouteTypeMask = 2097088;
        FeatureInfo.KNonRouteSubTypeMask = 4292870144;
    }
    public FeatureInfo()
    {
        // 2048 is the one-way flag, but the discriminator bits are 0 (non-route), so a new object
        // is a non-route feature.
        this.m_value = 2048;
    }
    public FeatureDiscriminator Discriminator
    {
        get
{
uint bits = this.m_value;
                // Keeps the object reachable until the field read finishes; the same pattern
                // recurs across the wrapper.
                GC.KeepAlive(this);
                FeatureDiscriminator result;
                result = (FeatureDiscriminator)(bits & FeatureInfo.KDiscriminatorMask);
                GC.KeepAlive(this);
                FeatureDiscriminator result2 = result;
                return result2;
            }
    }
    public bool Route
    {
[return: MarshalAs(UnmanagedType.U1)]
        get
{
// Bridge, tunnel and route all count as route; only discriminator 0 does not.
uint bits = this.m_value;
                GC.KeepAlive(this);
                int isRoute;
                if ((bits & FeatureInfo.KDiscriminatorMask) == FeatureInfo.KDiscriminatorNonRoute)
                {
                    isRoute = 0;
                }
                else
                {
                    isRoute = 1;
                }
                GC.KeepAlive(this);
                bool result = (byte)isRoute != 0;
                return result;
            }
    }
    public bool Tunnel
    {
[return: MarshalAs(UnmanagedType.U1)]
        get
{
uint bits = this.m_value;
                GC.KeepAlive(this);
                uint mask = FeatureInfo.KDiscriminatorMask;
                bool isTunnel = (bits & mask) == FeatureInfo.KDiscriminatorTunnel;
                GC.KeepAlive(this);
                bool result = ((byte)(isTunnel ? 1 : 0)) != 0;
                return result;
            }
    }
    public bool Bridge
    {
[return: MarshalAs(UnmanagedType.U1)]
        get
{
uint bits = this.m_value;
                GC.KeepAlive(this);
                uint mask = FeatureInfo.KDiscriminatorMask;
                bool isBridge = (bits & mask) == FeatureInfo.KDiscriminatorBridge;
                GC.KeepAlive(this);
                bool result = ((byte)(isBridge ? 1 : 0)) != 0;
                return result;
            }
    }
    /// <summary>
    /// Level is a 4-bit two's-complement value from -8 to 7: a stored 15 reads as 15 - 16 = -1.
    /// </summary>
    public int Level
    {
        get
{
uint bits = this.m_value;
                GC.KeepAlive(this);
                int storedLevel = (int)((bits & FeatureInfo.KLevelMask) >> (int)FeatureInfo.KLevelShift);
                int level;
                if (storedLevel > 7)
                {
                    level = storedLevel - 16;
                }
                else
                {
                    level = storedLevel;
                }
                GC.KeepAlive(this);
                int result = level;
                return result;
            }
set
{
int clamped;
                uint bits = this.m_value;
                GC.KeepAlive(this);
                clamped = value;
                // Values outside -8..7 are clamped, so 20 is stored as 7 and -100 as -8.
                if (value < -8)
                {
                    clamped = -8;
                }
                else
                {
                    int upperClamped;
                    if (value <= 7)
                    {
                        upperClamped = clamped;
                    }
                    else
                    {
                        upperClamped = 7;
                    }
                    clamped = upperClamped;
                }
                // Masking a negative level keeps only its low 4 bits, e.g. -1 becomes 0b1111, and
                // the other bits are left as they were.
                this.m_value = (uint)((clamped << (int)FeatureInfo.KLevelShift) & FeatureInfo.KLevelMask)
                    | (bits & ~FeatureInfo.KLevelMask);
            }
    }
    public bool OneWay
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
this.SetRouteFlag(FeatureInfo.KRouteOneWayFlag, value);
            }
    }
    public bool DriveOnLeft
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
                this.SetRouteFlag(FeatureInfo.KRouteDriveOnLeftFlag, value);
            }
    }
    /// <summary>
    /// Stored inverted through the drive-on-left flag, so setting true clears that flag.
    /// </summary>
    public bool DriveOnRight
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
byte flag = (byte)(!value ? 1 : 0);
                this.SetRouteFlag(FeatureInfo.KRouteDriveOnLeftFlag, (byte)flag != 0);
            }
    }
    public bool Roundabout
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
this.SetRouteFlag(FeatureInfo.KRouteRoundaboutFlag, value);
            }
    }
    public bool Toll
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
this.SetRouteFlag(FeatureInfo.KRouteTollFlag, value);
            }
    }
    public bool WrongWay
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
                this.SetRouteFlag(FeatureInfo.KRouteAccessWrongWayFlag, value);
            }
    }
    public int SpeedLimit
    {
        set
{
            this.baz(true, FeatureInfo.KRouteSpeedLimitMask, FeatureInfo.KRouteSpeedLimitShift, value);
        }
    }
    public int Gradient
    {
        set
{
            this.baz(true, FeatureInfo.KRouteGradientMask, FeatureInfo.KRouteGradientShift, value);
        }
    }
    public void SetVehicleAccess([MarshalAs(UnmanagedType.U1)] bool aValue)
    {
object access;
        if (!aValue)
        {
            access = FeatureInfo.KRouteAccessVehicle;
        }
        else
        {
            access = 0;
        }
        int accessBits = (int)access;
        this.baz(true, FeatureInfo.KRouteAccessVehicle, 0, accessBits);
    }
    /// <summary>
    /// Access flags mark a restriction, so true clears the flag and false sets it.
    /// </summary>
    public bool PedestrianAccess
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
byte flag = (byte)(!value ? 1 : 0);
                this.SetRouteFlag(FeatureInfo.KRouteAccessPedestrianFlag, (byte)flag != 0);
            }
    }
    public bool CycleAccess
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
byte flag = (byte)(!value ? 1 : 0);
                this.SetRouteFlag(FeatureInfo.KRouteAccessCycleFlag, (byte)flag != 0);
            }
    }
    public bool MotorVehicleAccess
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
byte flag = (byte)(!value ? 1 : 0);
                this.SetRouteFlag(FeatureInfo.KRouteAccessMotorVehicleFlag, (byte)flag != 0);
            }
    }
    public bool EmergencyVehicleAccess
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
byte flag = (byte)(!value ? 1 : 0);
                this.SetRouteFlag(FeatureInfo.KRouteAccessEmergencyVehicleFlag, (byte)flag != 0);
            }
    }
    public bool OtherAccessRestricted
    {
[param: MarshalAs(UnmanagedType.U1)]
set
{
// Unlike the other access setters, this one is not inverted: true sets the restriction bit.
this.SetRouteFlag(unchecked((uint)FeatureInfo.KRouteAccessOtherFlag), value);
            }
    }
    public int SubType
    {
        set
{
            this.baz(false, FeatureInfo.KNonRouteSubTypeMask, FeatureInfo.KNonRouteSubTypeShift, value);
        }
    }
    internal unsafe ValmeVex.FeatureInfo* op_Implicit(ValmeVex.FeatureInfo* aNative)
    {
        *(int*)aNative = (int)this.m_value;
        GC.KeepAlive(this);
        return aNative;
    }
    internal unsafe ValmeVex.FeatureInfo* ToNative(ValmeVex.FeatureInfo* aNative)
    {
        *(int*)aNative = (int)this.m_value;
        GC.KeepAlive(this);
        return aNative;
    }
    /// <summary>
    /// Flags change only on route features; for a non-route feature nothing changes and xi(66) is
    /// called.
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
            Module1.xi(66);
        }
    }
}
}

/*
 * A struct holding one Locked flag, exposed as a settable property by ITapLock implementers.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LordeTia
{
    public struct TapLockVars
    {
        public bool Locked;
    }

    public interface ITapLock
    {
        TapLockVars TapLockVars { get; set; }
    }
}

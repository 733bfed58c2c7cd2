/*
 * Debounces taps with a 3-second window, using static timestamps shared by every ITapLock object
 * plus a per-object Locked flag for the awaiting variant.
 */
using System;

namespace LordeTia
{
    public static class TapLockExtensions
    {
        private static readonly int TAP_LOCK_SECS = 3;
        private static DateTime _lastSuccessfulTappedTime = DateTime.MinValue;
        private static DateTime _lastTappedTime = DateTime.Now;


        public static Boolean AcquireNonAwaitTapLock(this ITapLock obj)
        {
            // Example: success at 0 s, tap at 2 s returns false, tap at 3.5 s returns true; the
            // first call passes because the field starts at DateTime.MinValue.
            var hasTapped = _lastSuccessfulTappedTime.AddSeconds(TAP_LOCK_SECS) < DateTime.Now;
            if (hasTapped) _lastSuccessfulTappedTime = DateTime.Now;
            return hasTapped;

        }

        public static Boolean AcquireAwaitTapLock(this ITapLock obj)
        {
            try
            {
                var tapLock = obj.TapLockVars;
                // The assignment evaluates to true, so this branch sets Locked and stores it back;
                // when already locked, the call passes only after 3 quiet seconds.
                if (!tapLock.Locked && (tapLock.Locked = true))
                    obj.TapLockVars = tapLock;
                else
                    return _lastTappedTime.AddSeconds(TAP_LOCK_SECS) < DateTime.Now;
                return true;
            }
            finally
            {
                // Runs on every call, refused ones included, so repeated taps keep pushing the
                // window forward.
                _lastTappedTime = DateTime.Now;
            }
        }

        public static void ReleaseTapLock(this ITapLock obj)
        {
            var tapLock = obj.TapLockVars;
            tapLock.Locked = false;
            obj.TapLockVars = tapLock;
        }
    }
}

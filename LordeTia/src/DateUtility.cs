using System;

namespace LordeTia
{
    /// <summary>
    /// Compares today with the date stored at the last check, so counts are reset once a day.
    /// </summary>
    public static class DateUtility
    {
        /// <summary>
        /// True when a stored date is not today. With no stored date there is nothing to reset,
        /// so it is false. Today is stored either way.
        /// </summary>
        public static bool IsDateMismatch()
        {
            bool isMismatch = false;
            try
            {
                isMismatch = new UserDefaultsHandler().getPrevDate().Date != DateTime.Today;
            }
            catch (KeyNotFoundException)
            {
                //First check: no date stored yet
            }
            SetCurrentDate(DateTime.Today);
            return isMismatch;
        }

        public static void SetCurrentDate(DateTime date)
        {
            new UserDefaultsHandler().setCurrentDate(date);
        }
    }
}

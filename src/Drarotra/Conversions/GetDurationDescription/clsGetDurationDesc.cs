/*
 * Turns a millisecond count into readable text, choosing minutes, seconds or plain milliseconds by
 * size.
 */
namespace Drarotra.Conversions.GetDurationDescription
{
    public static class clsGetDurationDesc
    {

        public static string getDurationDesc(double numMilliseconds)
        {
            double dblValTo = 0.0;
            string strDur = string.Empty;

            if (numMilliseconds >= 60000.0) //i.e. >= 1 minute
            {
                // For example, 90000 gives 1.500 minutes; N3 formats three decimals with the
                // current culture's separators.
                dblValTo = numMilliseconds / 60000.0;
                strDur = dblValTo.ToString("N3") + " minutes";
            }
            else if (numMilliseconds >= 1000.0)
            {
                dblValTo = numMilliseconds / 1000.0;
                strDur = dblValTo.ToString("N3") + " seconds";
            }
            else
            {
                // Values under one second, negatives included, keep their default unformatted
                // text.
                strDur = numMilliseconds.ToString() + " milliseconds";
            }

            return strDur;
        }//end of getDurationDesc


    }
}

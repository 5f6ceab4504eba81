/*
 * Converts between DateTime values and Unix timestamps held as decimal strings, counting seconds
 * when lv is 1 and milliseconds for any other lv.
 */
using System;

namespace Jalrano.WXWork.Utility.Time
{
    /// <summary>
    /// 时间戳转换工具Unix
    /// </summary>
    public class UnixTimeUtil
    {


        /// <summary>
        /// 时间戳转时间
        /// </summary>
        /// <param name="unix"></param>
        /// <param name="lv">1秒 其他毫秒</param>
        /// <returns></returns>
        public static DateTime UnixToDt(string unix, int lv = 1)
        {
            DateTimeOffset dtoffset = new DateTimeOffset();
            if (lv == 1)
            {
                // Int64.Parse throws on null or non-numeric text, and a count outside the
                // DateTimeOffset range throws as well; the instant comes back as local time.
                dtoffset = DateTimeOffset.FromUnixTimeSeconds(Int64.Parse(unix));
            }
            else
            {
                dtoffset = DateTimeOffset.FromUnixTimeMilliseconds(Int64.Parse(unix));
            }

            return dtoffset.LocalDateTime;

        }


        /// <summary>
        /// 时间转时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <param name="lv">1秒 其他毫秒</param>
        /// <returns></returns>
        public static string DtToUnix(DateTime time, int lv = 1)
        {
            // The cast reads a Utc-kind DateTime with offset zero and any other kind as local
            // time, so a UnixToDt result converts back to the same instant; 1.5 s past the epoch
            // gives "1" in seconds and "1500" in milliseconds.
            var tempDate = (DateTimeOffset)time;
            long retNum = 0;
            if (lv == 1)
            {
                retNum = tempDate.ToUnixTimeSeconds();
            }
            else
            {
                retNum = tempDate.ToUnixTimeMilliseconds();
            }

            return retNum.ToString();
        }
    }
}

/*
 * Produces a running Stopwatch that TimerStart hands out and TimerEnd stops and reads, an order
 * number built from the local clock plus a four-digit random suffix, and random codes drawn from a
 * chosen character set. CreateCode picks the alphabet by grade and hands it to SplicingCode, which
 * draws each character from the cryptographic generator. The caller must keep the Stopwatch from
 * TimerStart and pass that same instance to TimerEnd.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;

namespace Jalrano.WXWork.Utility
{
    /// <summary>
    /// 随机码生成
    /// </summary>
    public class RandomCode
    {
        /// <summary>
        /// 时间计时开始
        /// </summary>
        /// <returns>返回一个计时器，记录时间差用的</returns>
        public static Stopwatch TimerStart()
        { //创建计时器实例
            Stopwatch watch = new Stopwatch();
            //将计时实例重置为零
            watch.Reset();
            //开始计时
            watch.Start();
            return watch;
        }
        /// <summary>
        /// 时间计时结束 返回的是时间差
        /// </summary>
        /// <param name="watch">调用开始的方法返回的Stopwatch watch时间计时实例</param>
        /// <returns>运行消耗时间</returns>
        public static string TimerEnd(Stopwatch watch)
        {
            //为Stopwatch定义的结束方法
            watch.Stop();
            // Only whole milliseconds are reported, so a run of 0.9 ms returns "0".
            return watch.ElapsedMilliseconds.ToString();//返回给页面的
        }

        /// <summary>
        /// 编码器
        /// </summary>
        public static string CreateNo()
        {
            // Next's upper bound is exclusive, so the suffix runs from 1000 to 9999 and the number
            // is 14 timestamp digits plus these 4, 18 characters in all; calls made in the same
            // second differ only here.
            string codeSerial = new Random().Next(1000, 10000).ToString();
            return DateTime.Now.ToString("yyyyMMddHHmmss") + codeSerial;
        }


        /// <summary>
        /// 生成随机代码
        /// </summary>
        /// <param name="len">长度</param>
        /// <param name="IGrade">等级1.纯数字2.小写字母+数字3.大小写字母+数字 4.加入特殊字符</param>
        /// <returns>字符串</returns>
        public static string CreateCode(int len = 10, int IGrade = 1)
        {
            //种子数字
            String seed1 = "0123456789";
            String seed2 = "abcdefghijklmnopqrstuvwxyz";
            String seed3 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            String seed4 = "@%#!*";
            RandomCode.TimerStart();

            String r = "";
            // Grade 2 draws from 36 symbols, 3 from 62 and 4 from 67 (10 digits, 26 lowercase, 26
            // uppercase, 5 specials); any other grade, 1 included, falls through to digits only.
            if (IGrade == 2)
            {
                r = SplicingCode(seed1 + seed2, len);
            }
            else if (IGrade == 3)
            {
                r = SplicingCode(seed1 + seed2 + seed3, len);
            }
            else if (IGrade == 4)
            {
                r = SplicingCode(seed1 + seed2 + seed3 + seed4, len);
            }
            else
            {
                r = SplicingCode(seed1, len);
            }
            return r;
        }

        private static string SplicingCode(String seed, int len)
        {
            string code = "";
            for (int i = 0; i < len; i++)
            {
                // GetInt32's bound is exclusive, so each index is uniform over the whole seed; a
                // len of zero or less skips the loop and returns an empty string.
                int num = RandomNumberGenerator.GetInt32(seed.Length);
                code += seed[num].ToString();
            }
            return code;
        }


    }


}

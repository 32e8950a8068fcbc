/*
 * Breaks a Gregorian date into Japanese-calendar parts: the era year, the era names, an alphabetic
 * era letter and the day-of-week names. A value assigned through setDate is stored and immediately
 * expanded by setJapaneseDate. That method fills the read-only properties using a ja-JP culture
 * whose calendar the constructor replaces with JapaneseCalendar.
 */
using System;
using System.Globalization;

namespace mm70Plg糖尿病管理台帳
{
    public class mmJapaneseDate
    {
        #region プロパティ
        /// <summary>
        /// YYYY/MM/DDで表現されるdatetime型の値。
        /// setJapaneseDateでワーク変数に詰める
        /// </summary>
        private DateTime ymd;

        public DateTime OriginalDate { get; private set; }

        public Boolean IsConvert { get; private set; }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int Day { get; private set; }

        /// <summary>
        /// 和暦元号
        /// </summary>
        public string LongEra { get; private set; }

        public string ShortEra { get; private set; }

        /// <summary>
        /// グレゴリオ暦上での元号対応文字列
        /// </summary>
        public string AlphabetEra { get; private set; }

        public string LongDayOfWeek { get; private set; }

        public string ShortDayOfWeek { get; private set; }
        #endregion

        /// <summary>
        /// 日付書き込み時にワーク変数にyearも詰めるため
        /// </summary>
        public DateTime setDate
        {
            set
            {
                // ymd must be stored before setJapaneseDate reads it. Calling setJapaneseDate
                // directly uses whatever ymd holds, which is the default DateTime until something
                // is assigned.
                this.ymd = value;
                this.setJapaneseDate();
            }
        }


        public mmJapaneseDate()
        {
            // SetCulture has to run first because every conversion method reads culture, which is
            // null until then.
            SetCulture();

            OriginalDate = DateTime.MinValue;
            IsConvert = false;
            Year = 0;
            Month = 0;
            Day = 0;
            LongEra = "";
            ShortEra = "";
            AlphabetEra = "";
            LongDayOfWeek = "";
            ShortDayOfWeek = "";
        }

        /// <summary>
        /// mmJapaneseDateオブジェクトに値を設定する
        /// </summary>
        /// 
        public void setJapaneseDate()
        {
            OriginalDate = ymd ;

            // 即値を放り込んでわたってきたので、月、日はそのまま
            Month = ymd.Month;
            Day = ymd.Day;

            // For dates outside JapaneseCalendar's supported range, such as DateTime.MinValue,
            // IsConvert is false. The year, era and weekday properties then keep their earlier
            // values rather than being reset, while OriginalDate, Month and Day are always
            // updated.
            IsConvert = CheckRange();

            if (IsConvert)
            {
                // GetYear returns the year within the era, counting from 1 at the start of each
                // era, not the Gregorian year.
                Year = culture.DateTimeFormat.Calendar.GetYear(OriginalDate);

                SetEra();
                SetDayOfWeek();
            }
        }

        /// <summary>
        /// 和暦が存在する値か
        /// </summary>
        /// <returns></returns>
        private Boolean CheckRange()
        {
            return (culture.DateTimeFormat.Calendar.MinSupportedDateTime <= OriginalDate && culture.DateTimeFormat.Calendar.MaxSupportedDateTime >= OriginalDate);
        }

        private CultureInfo culture;
        /// <summary>
        /// 和暦カレンダーのカルチャを設定する
        /// </summary>
        private void SetCulture()
        {
            //日本語圏　和暦対応
            culture = new CultureInfo("ja-JP", true);
            culture.DateTimeFormat.Calendar = new JapaneseCalendar();
        }

        /// <summary>
        /// 和暦を3つのパターンで取得する
        /// </summary>
        private void SetEra()
        {

            int era = culture.DateTimeFormat.Calendar.GetEra(OriginalDate);

            //和暦(例：平成)
            LongEra = culture.DateTimeFormat.GetEraName(era);
            //和暦(略称,例：H)
            ShortEra = culture.DateTimeFormat.GetAbbreviatedEraName(era);
            //和暦対応文字列()
            string[] alpha = new string[]{
                "A","B","C","D","E","F","G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z","?"
            };
            // Takes the first letter that GetEra maps to the same era number. If no letter
            // matches, AlphabetEra keeps its previous value.
            foreach (string chr in alpha)
            {
                if (culture.DateTimeFormat.GetEra(chr) == era)
                    { AlphabetEra = chr; break; }
            }
        }

        /// <summary>
        /// 曜日を2つのパターンで取得する
        /// </summary>
        private void SetDayOfWeek()
        {
            DayOfWeek dow = culture.DateTimeFormat.Calendar.GetDayOfWeek(OriginalDate);
            //曜日(例：月曜日)
            LongDayOfWeek = culture.DateTimeFormat.GetDayName(dow);
            //曜日(略称,例：月)
            ShortDayOfWeek = culture.DateTimeFormat.GetAbbreviatedDayName(dow);
        }

    }
}

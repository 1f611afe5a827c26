/*
 * Shared compile-time constants for battle logic: defaults for each primitive type and strings,
 * time spans in milliseconds and seconds, date and time format patterns, a retry count and
 * single-bit flag masks.
 */
namespace Hot_Project.BattleLogic
{
	public static class SharedConstants
	{
		public const string DEFAULT_ENCODING = "UTF-8";

		public const string DEFAULT_STRING_VAL = "";

		public const string DEFAULT_COMMA = ",";

		public const int TYPE_NULL = 0;

		public const int FALSE_NUM = 0;

		public const int TRUE_NUM = 1;

		public const int DEFAULT_INT_VAL = 0;

		public const short DEFAULT_SHORT_VAL = 0;

		public const byte DEFAULT_BYTE_VAL = 0;

		public const long DEFAULT_LONG_VAL = 0L;

		public const bool DEFAULT_BOOL_VAL = false;

		public const float DEFAULT_FLOAT_VAL = 0f;

		public const double DEFAULT_DOUBLE_VAL = 0.0;

		/// <summary>
		/// These are millisecond spans typed as long, so products such as 30 * DAY (2,592,000,000)
		/// stay valid beyond int range.
		/// </summary>
		public const long SEC = 1000L;

		public const long MIN = 60000L;

		public const long HOUR = 3600000L;

		public const long DAY = 86400000L;

		public const int DAYOFWEEK_CARDINALITY = 7;

		public const long WEEK = 604800000L;

		/// <summary>
		/// These are the same millisecond spans as int; W is 604,800,000, so 4 * W already exceeds
		/// int.MaxValue.
		/// </summary>
		public const int S = 1000;

		public const int M = 60000;

		public const int H = 3600000;

		public const int D = 86400000;

		public const int W = 604800000;

		public const int MINUTE_SECONDS = 60;

		public const int HOUR_MINUTES = 60;

		public const int HOUR_SECONDS = 3600;

		public const int DAY_HOURS = 24;

		public const int DAY_SECONDS = 86400;

		public const string DEFAULT_DATE_FORMAT = "yyyy-MM-dd";

		public const string SQL_DATE_FORMAT = "dd/MM/yyyy";

		public const string DEFAULT_TIME_FORMAT = "HH:mm:ss";

		public const string HM_TIME_FORMAT = "HH:mm";

		public const string DEFAULT_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

		public const string YMDHM_DATETIME_FORMAT = "yyyy-MM-dd HH:mm";

		public const string DBTABLE_DATE_FORMAT = "yyyyMMdd";

		public const string CHINESE_DATE_FORMAT = "yyyy年MM月dd日";

		public const int retryNumber = 3;

		/// <summary>
		/// Each flag is 1 &lt;&lt; n, e.g. FIFTH_BIT is 1 &lt;&lt; 4 = 16, so flags combine with |
		/// and test with &amp;.
		/// </summary>
		public const int FIRST_BIT = 1;

		public const int SECOND_BIT = 2;

		public const int THIRD_BIT = 4;

		public const int FOURTH_BIT = 8;

		public const int FIFTH_BIT = 16;

		public const int SIXTH_BIT = 32;

		public const int SEVENTH_BIT = 64;

		public const int EIGHTH_BIT = 128;

		public const int NINETH_BIT = 256;

		public const int TENTH_BIT = 512;

		/// <summary>
		/// int.MaxValue sets bits 0 to 30, covering every flag above but not the sign bit.
		/// </summary>
		public const int ALL_BIT = int.MaxValue;
	}
}

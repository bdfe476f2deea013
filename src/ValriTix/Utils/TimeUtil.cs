namespace ValriTix.Utils
{
	public sealed class TimeUtil
	{
		// full numbers //
		private const string ZERO = "0";
		private const string DOUBLE_ZERO = "00";

		private TimeUtil()
		{
			
		}

		/// <summary>
		/// Formats to hours:minutes:seconds:milliseconds.
		/// </summary>
		/// <returns>
		/// The to H:M:S:MS.
		/// </returns>
		/// <param name='time'>
		/// Time.
		/// </param>
		/// <param name='milliSecondsDigitNum'>
		/// Milli seconds digit number [0, 1, 2, 3].
		/// </param>
		public static string FormatMilliSecondsToString( int time, int milliSecondsDigitNum = 2, bool isShowHour = false )
		{
			// seconds //
			int seconds = time / 1000;
			// A negative time gives negative parts and odd text.
			int remaining_mseconds = time % 1000;

			if( milliSecondsDigitNum == 1 )
			{
				remaining_mseconds /= 100;
				return string.Format( "{0}:{1}",
				                     FormatSecondToString( seconds ,isShowHour),
				                     remaining_mseconds );
			}
			else if( milliSecondsDigitNum == 2 )
			{
				// Two digits keeps hundredths; 75430 ms becomes 01:15:43.
				remaining_mseconds /= 10;
				return string.Format( "{0}:{1}",
				                     FormatSecondToString( seconds ,isShowHour),
				                     remaining_mseconds < 10 ? "0" + remaining_mseconds : remaining_mseconds.ToString());
			}
			else
			{
				return string.Format( "{0}:{1}",
				                     FormatSecondToString( seconds ,isShowHour),
				                     remaining_mseconds < 10 ? DOUBLE_ZERO + remaining_mseconds :
			                         remaining_mseconds < 100 ? "0" + remaining_mseconds : remaining_mseconds.ToString());
			}
		}

		/// <summary>
		/// Formats the second to hours:minutes:seconds.
		/// </summary>
		/// <returns>
		/// The second to H:M:S.
		/// </returns>
		/// <param name='seconds'>
		/// Seconds.
		/// </param>
		public static string FormatSecondToString( int seconds,bool isShowHour = true )
		{
			// min //
			int min = seconds / 60;
			// Seconds with minutes taken off; 135 gives 02:15.
			int remaining_secs = seconds - min * 60;
			string res = string.Empty;

			if( min < 60 || !isShowHour )
			{
				res = string.Format( "{0}:{1}",
				                    min < 10 ? "0" + min : min.ToString(),
				                    remaining_secs < 10 ? "0" + remaining_secs : remaining_secs.ToString());
			}
			else
			{
				// At 60 minutes or more with isShowHour set, hours are shown.
				// hours //
				int hours = seconds / 3600;
				// 3725 seconds gives 1:02:05.
				min -= hours * 60;
				res = string.Format( "{0}:{1}:{2}",
			    	                hours,
			                     min < 10 ? "0" + min : min.ToString(),
			                     remaining_secs < 10 ? "0" + remaining_secs : remaining_secs.ToString());
			}

		    return res;
		}
	}
}

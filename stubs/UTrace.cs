// Stand-in for the maker's trace library (Framework.UTrace), which can't be had: only the members
// this library calls, handing on to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Framework.UTrace
{
	public static class TraceOut
	{
		public static void Error(string format, params object[] args)
		{
			Trace.TraceError(format, args);
		}

		public static void Error(Exception ex)
		{
			Trace.TraceError(ex.ToString());
		}

		public static void Info(string format, params object[] args)
		{
			Trace.TraceInformation(format, args);
		}
	}
}

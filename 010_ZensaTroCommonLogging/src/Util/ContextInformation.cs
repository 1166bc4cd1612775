using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ZensaTro.Common.Logging.Util
{
	/// <summary>
	/// Class: ContextInformation
	/// Use: Compiles information on the calling method on instantiation. Find first frame in StackTrace excluding classes defined by classesToExclude
	/// Read more on stack traces here: https://docs.microsoft.com/en-us/dotnet/api/system.diagnostics.stacktrace 
	/// </summary>
	public class ContextInformation
	{
		#region Properties

		public string FullClassName { get; }
		public string ClassName { get; }
		public string MethodName { get; }
		public string FileName { get; }
		public int LineNumber { get; }

		public string ShortFileName
		{
			// Null, as FileName, for a frame without a symbol file or when every frame is excluded.
			get { return FileName?.Substring(FileName.LastIndexOf("\\", StringComparison.Ordinal) + 1); }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Skips its own frames and those of the excluded types to find the first frame outside
		/// them, whose class, method, file and line are then captured.
		/// </summary>
		public ContextInformation(List<Type> classesToExclude = null, bool excludeLog = true)
		{
			classesToExclude = classesToExclude ?? new List<Type>();

			if (excludeLog)
				classesToExclude.Add(typeof(Logger));

			var stackFrames = new StackTrace(fNeedFileInfo: true).GetFrames();
			// When every frame is excluded, callingFrame is null: names become null and LineNumber
			// becomes -1.
			var callingFrame = stackFrames?.FirstOrDefault(t => !classesToExclude.Contains(t?.GetMethod()?.DeclaringType) && t?.GetMethod()?.DeclaringType != typeof(ContextInformation));

			ClassName = callingFrame?.GetMethod()?.DeclaringType?.Name;
			FullClassName = callingFrame?.GetMethod()?.DeclaringType?.FullName;
			// The line number is 0 when no symbol file is available for the frame.
			LineNumber = callingFrame?.GetFileLineNumber() ?? -1;
			MethodName = callingFrame?.GetMethod()?.Name;
			FileName = callingFrame?.GetFileName();
		}

		#endregion

		#region Overridden methods

		public override string ToString()
		{
			return $"{FullClassName}.{MethodName}() in {FileName}:{LineNumber}";
		}

		#endregion
	}
}

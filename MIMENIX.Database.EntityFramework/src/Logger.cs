using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using log4net;

using System.Reflection;

namespace MIMENIX.Database.EntityFramework
{
   [ExcludeFromCodeCoverage]
   internal sealed class Logger
   {
      /// <summary>
      /// Lazy creates one shared instance on first use, and its default mode is thread-safe.
      /// </summary>
      private static readonly Lazy<Logger> msro_oLazyInitializer = new Lazy<Logger>(() => new Logger());
      public static Logger Instance => msro_oLazyInitializer.Value;

      

      private readonly ILog m_oLog;

      private Logger()
      {
         string strTrackitParameterLib = Assembly.GetExecutingAssembly().GetName().Name;

         // The log4net logger is named after this assembly, so log configuration can target it by
         // that name.
         this.m_oLog = LogManager.GetLogger(strTrackitParameterLib);
      }

      /// <summary>
      /// Write message to log.
      /// </summary>
      /// <param name="p_strMessage"></param>
      /// <param name="p_oParameters"></param>
      public void Debug(string p_strMessage, params object[] p_oParameters)
      {
         // p_strMessage is a composite format string; placeholders such as {0} are filled from
         // p_oParameters.
         this.m_oLog.DebugFormat(p_strMessage, p_oParameters);
      }

      /// <summary>
      /// Write message to log.
      /// </summary>
      /// <param name="p_strMessage"></param>
      /// <param name="p_oParameters"></param>
      public void Info(string p_strMessage, params object[] p_oParameters)
      {
         this.m_oLog.InfoFormat(p_strMessage, p_oParameters);
      }

      /// <summary>
      /// Write warning to log.
      /// </summary>
      /// <param name="p_strMessage"></param>
      /// <param name="p_oParameters"></param>
      public void Warning(string p_strMessage, params object[] p_oParameters)
      {
         this.m_oLog.WarnFormat(p_strMessage, p_oParameters);
      }

      /// <summary>
      /// Write error to log.
      /// </summary>
      /// <param name="p_strMessage"></param>
      /// <param name="p_oParameters"></param>
      public void Error(string p_strMessage, params object[] p_oParameters)
      {
         this.m_oLog.ErrorFormat(p_strMessage, p_oParameters);
      }

      /// <summary>
      /// Write exception to log.
      /// </summary>
      /// <param name="p_oException">Exception to write to log.</param>
      public void Exception(Exception p_oException)
      {
         var oStringBuilder = new StringBuilder();

         // Walks the inner-exception chain so each nested exception is logged, outermost first, in
         // one error entry.
         for (Exception oException = p_oException; oException != null; oException = oException.InnerException)
         {
            oStringBuilder.AppendLine(oException.Message);
            oStringBuilder.AppendLine("Source: " + oException.Source);
            oStringBuilder.AppendLine("TargetSite: " + oException.TargetSite);
            oStringBuilder.AppendLine("StackTrace:" + Environment.NewLine + oException.StackTrace);
         }

         this.m_oLog.Error(oStringBuilder.ToString());
      }
   }
}

/*
 * Turns an exception into a four-line text of type, message, source and stack trace, for display
 * in a message box.
 */
using System;
using System.Text;

namespace kdbsimple
{
    public static class StaticException
    {
        /// <summary>予期しない例外のメッセージボックス用の文</summary>
        public static string BuilderExceptionMessage(Exception ex)
        {
            var sb = new StringBuilder();
            sb.AppendLine("[Type] " + ex.GetType().FullName);
            sb.AppendLine("[Message] " + ex.Message);
            sb.AppendLine("[Source] " + ex.Source);
            sb.AppendLine("[StackTrace] " + ex.StackTrace);
            return sb.ToString();
        }
    }
}

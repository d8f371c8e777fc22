/*
 * An ApplicationException subtype with two constant Chinese messages, one asking to close an
 * already open file and one rejecting a wrongly formatted file, plus the four standard exception
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace COM.Message
{
    public class ErrorMessage : ApplicationException
    {
        public const string Err_Process = "该文件已被打开，请先关闭，再执行操作！";

        public const string Err_Format = "该文件格式有误，请提供正确格式，再执行操作！";

        public ErrorMessage()
            : base()
        {
        }
        public ErrorMessage(string message)
            : base(message)
        {
        }
        public ErrorMessage(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        /// <summary>
        /// Rebuilds the exception from serialized data by passing it to the base class.
        /// </summary>
        public ErrorMessage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

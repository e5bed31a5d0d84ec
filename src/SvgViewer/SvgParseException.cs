/*
 * Defines an internal exception that carries only a caller-supplied message.
 */
using System;

namespace SvgViewer
{
    internal class SvgParseException : Exception
    {
        public SvgParseException(String message) : base(message) { }
    }
}

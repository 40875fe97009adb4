/*
 * Carries a list of compiler errors to build event handlers, which receive it through the
 * BuildEventHandler delegate.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace GoldenSharp.Common
{
    public class BuildEventArgs : EventArgs
    {
        public BuildEventArgs(List<CompilerError> errors)
        {
            Errors = errors;
        }

        public List<CompilerError> Errors { get; private set; }
    }

    public delegate void BuildEventHandler(System.Object sender, BuildEventArgs e);
}

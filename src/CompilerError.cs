/*
 * Holds one compiler diagnostic in a serializable class, copied from a CodeDom compiler error so
 * that Build can report results through BuildEventArgs; every property stays settable after
 * construction.
 */
namespace GoldenSharp
{
    using System;

    [Serializable]
    public class CompilerError
    {
        /// <summary>
        /// This constructor copies the compiler's fields into a serializable form; the public one
        /// adds IsWarning.
        /// </summary>
        private CompilerError(string fileName, int line, int column, string errorNumber, string errorText)
        {
            this.FileName = fileName;
            // Document.Build shifts the CodeDom error's line before this copy is made, so the
            // value stored here is already the editor's zero-based line.
            this.Line = line;
            this.Column = column;
            this.ErrorNumber = errorNumber;
            this.ErrorText = errorText;
        }

        public CompilerError(System.CodeDom.Compiler.CompilerError error) : this(error.FileName, error.Line, error.Column, error.ErrorNumber, error.ErrorText)
        {
            this.IsWarning = error.IsWarning;
        }

        public int Column { get; set; }

        public string ErrorNumber { get; set; }

        public string ErrorText { get; set; }

        public string FileName { get; set; }

        public bool IsWarning { get; set; }

        public int Line { get; set; }
    }
}

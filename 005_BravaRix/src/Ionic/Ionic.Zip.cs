/*
 * Selection rules that test either a path on disk or an entry of a zip archive, so one rule can
 * filter both. Each rule keeps its operator and operand in fields that callers assign, and answers
 * through two Evaluate overloads: one takes a file name and looks at the file system, the other
 * takes a ZipEntry and looks at its stored properties. SizeCriterion compares a length in bytes
 * with a fixed size. TypeCriterion asks whether the item is a directory or a file. ToString
 * renders a rule as text, such as "size", the operator's description and the number.
 */
using System;
using System.Text;
using System.IO;
using System.ComponentModel;       // Win32Exception
using Ionic;
using Ionic.Crc;
using Ionic.Zlib;

/// <summary>
///     This Ionic.Zip class library might work for this GALDANEX software session.
/// </summary>
//// <see cref="Ionic.Zip"/>
namespace Ionic
{
    /// <summary>
    /// Callers hold rules through this base type and call whichever Evaluate overload matches what
    /// they have, a path or an entry.
    /// </summary>
    abstract class SelectionCriterion
    {
        internal abstract bool Evaluate(String filename);
        internal abstract bool Evaluate(Ionic.Zip.ZipEntry entry);

        internal virtual bool Verbose { get; set; }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed at compile time
        /// unless the SelectorTrace symbol is defined, and their arguments are then never
        /// evaluated.
        /// </summary>
        [System.Diagnostics.Conditional("SelectorTrace")]
        protected static void CriterionTrace(String format, params object[] args)
        {
        }
    }

    class SizeCriterion : SelectionCriterion
    {
#pragma warning disable 649
        internal ComparisonOperator Operator;
        internal Int64 Size;
#pragma warning restore 649
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("size ")
              .Append(EnumUtil.GetDescription(this.Operator))
              .Append(" ")
              .Append(this.Size.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the path does not exist or names a
        /// directory, so this overload only works for existing files.
        /// </summary>
        internal override bool Evaluate(String filename)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(filename);
            return _Evaluate(fi.Length);
        }

        private bool _Evaluate(Int64 Length)
        {
            bool result = false;
            // For example, Size 1000 with GreaterThan gives true for a 1001-byte file and false
            // for exactly 1000 bytes; an operator outside these six cases throws
            // ArgumentException.
            switch (this.Operator)
            {
                case ComparisonOperator.GreaterThanOrEqualTo:
                    result = Length >= this.Size;
                    break;
                case ComparisonOperator.GreaterThan:
                    result = Length > this.Size;
                    break;
                case ComparisonOperator.LesserThanOrEqualTo:
                    result = Length <= this.Size;
                    break;
                case ComparisonOperator.LesserThan:
                    result = Length < this.Size;
                    break;
                case ComparisonOperator.EqualTo:
                    result = Length == this.Size;
                    break;
                case ComparisonOperator.NotEqualTo:
                    result = Length != this.Size;
                    break;
                default:
                    throw new ArgumentException("Operator");
            }
            return result;
        }

        /// <summary>
        /// Entries are measured by their uncompressed size, so the compressed size in the archive
        /// plays no part in the result.
        /// </summary>
        internal override bool Evaluate(Ionic.Zip.ZipEntry entry)
        {
            return _Evaluate(entry.UncompressedSize);
        }
    }

    class TypeCriterion : SelectionCriterion
    {
        /// <summary>
        /// After a set through AttributeString this holds only 'D' or 'F'; before that it is '\0',
        /// which Evaluate treats like 'F'.
        /// </summary>
        private char ObjectType;
#pragma warning disable 649
        internal ComparisonOperator Operator;
#pragma warning restore 649

        internal String AttributeString
        {
            get
            {
                return this.ObjectType.ToString();
            }
            set
            {
                if (value.Length != 1 || (value[0] != 'D' && value[0] != 'F'))
                    throw new System.ArgumentException("Specify a single character: either D or F");
                this.ObjectType = value[0];
            }
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("type ")
              .Append(EnumUtil.GetDescription(this.Operator))
              .Append(" ")
              .Append(this.AttributeString);
            return sb.ToString();
        }

        internal override bool Evaluate(string filename)
        {
            bool result = ((this.ObjectType == 'D') ?
                           Directory.Exists(filename) :
                           File.Exists(filename));

            // Any operator other than EqualTo inverts the test, so NotEqualTo, and equally any
            // other operator, means "is not of this type".
            if (this.Operator != ComparisonOperator.EqualTo) result = !result;

            return result;
        }

        internal override bool Evaluate(Ionic.Zip.ZipEntry entry)
        {
            // For entries, 'F' simply means "not a directory"; nothing on disk is checked.
            bool result = ((this.ObjectType == 'D') ?
                           entry.IsDirectory :
                           !entry.IsDirectory);
            if (this.Operator != ComparisonOperator.EqualTo) result = !result;

            return result;
        }
    }
}

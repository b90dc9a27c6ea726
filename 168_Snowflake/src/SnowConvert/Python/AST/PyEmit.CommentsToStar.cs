/*
 * Builds the Python AST atoms that generated code is made of: operators, keywords, literals, names
 * and punctuators, each optionally carrying comments. Every factory method passes
 * PyLanguageServices.Instance and the given comments to CreateEmitMetadata and hands the metadata
 * by ref to the atom's internal emit constructor. Callers reach these methods through the single
 * shared Instance, which is also what the implicit string conversions on PyName, PyLString and
 * PyLSString call. The private constructor registers separator factories for comma, dot, pipe and
 * semicolon atoms, so sequences built later can create new separators through the same instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public partial class PyEmit : Zenletia.Common.AST.Emit {

        /// <summary>
        /// Creates a fresh Comments holder and returns whatever Add gives back for the atom text
        /// and the four positions. Positions left as null are passed through to Add unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.Comments Comments(string atomText, 
                Sequence<IComment> above = null, Sequence<IComment> left = null, 
                Sequence<IComment> right = null, Sequence<IComment> below = null) {
            var comments = new Zenletia.Common.AST.Comments();

            return comments.Add(atomText, above, left, right, below);
        }

        /// <summary>
        /// Every factory below follows this pattern: a local md is declared only to receive
        /// CreateEmitMetadata's out argument. The call's ref return goes straight into the atom
        /// constructor. When no comments are given, the default value of Comments is what reaches
        /// CreateEmitMetadata.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignOperator AssignOperator(AssignOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            // The constructor taking EmitMetadata is internal, so code outside the assembly has to
            // go through this factory to get an emitted operator.
            return new PyAssignOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PyBinaryOperator BinaryOperator(BinaryOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyBinaryOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PyCompareOperator CompareOperator(CompareOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyCompareOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PyDotOrEllipsisPunctuator DotOrEllipsisPunctuator(DotEllipsis kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyDotOrEllipsisPunctuator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PyFactorOperator FactorOperator(FactorOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyFactorOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        /// <summary>
        /// Takes a ready LiteralValue. LSString and LString instead take raw text, which their emit
        /// constructors turn into a LiteralValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLiteral Literal(LiteralValue value, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyLiteral(value, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        /// <summary>
        /// Builds the literal-string atom from an already prepared LiteralValue. No text conversion
        /// happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLiteralString LiteralString(LiteralValue value, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyLiteralString(value, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PySumOperator SumOperator(SumOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PySumOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PyTermOperator TermOperator(TermOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyTermOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        [ExcludeFromCodeCoverage]
        public PyUnaryOperator UnaryOperator(UnaryOperator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyUnaryOperator(kind, ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        /// <summary>
        /// Unlike the enum-based factories above, this one and MagicName take a plain string value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyMagicArgs MagicArgs(string value, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyMagicArgs(value,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        [ExcludeFromCodeCoverage]
        public PyMagicName MagicName(string value, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyMagicName(value,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        /// <summary>
        /// The LiteralValue parameter is named kind here and in LiteralPattern, but it is passed
        /// through exactly as Literal passes its value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLiteralLit LiteralLit(LiteralValue kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyLiteralLit(kind,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        [ExcludeFromCodeCoverage]
        public PyLiteralPattern LiteralPattern(LiteralValue kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyLiteralPattern(kind,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }

        /// <summary>
        /// The factories from here to Star that take no kind build atoms whose kind is fixed by
        /// their own constructor. IfKeyword, for example, always yields Keyword.If and Or always
        /// yields Operator.Or.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAnd And(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyAnd(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyAsync Async(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyAsync(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyAwait Await(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyAwait(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyComma Comma(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyComma(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyDot Dot(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyDot(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyIfKeyword IfKeyword(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyIfKeyword(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        /// <summary>
        /// Gives a general keyword atom of any Keyword kind. IfKeyword returns the PyIfKeyword
        /// subclass, which has its own AST type and serializer key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKeyword Keyword(Keyword kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyKeyword(kind,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        /// <summary>
        /// PyLSString's emit constructor runs the text through LiteralValueExt.ToLSString with an
        /// empty second argument. A string assigned to a PyLSString variable ends up here through
        /// its implicit conversion.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLSString LSString(string text, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyLSString(text,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        /// <summary>
        /// Same as LSString, but the text goes through LiteralValueExt.ToLString. PyLString's
        /// implicit conversion from string calls this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLString LString(string value, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyLString(value,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        /// <summary>
        /// Reached by PyName.CreateFrom and the implicit string-to-PyName conversion. Those paths
        /// never pass comments, so names built that way get the default comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyName Name(string value, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyName(value,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        [ExcludeFromCodeCoverage]
        public PyOperator Operator(Operator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyOperator(kind,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        [ExcludeFromCodeCoverage]
        public PyOr Or(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyOr(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        /// <summary>
        /// Used by the separator factory registered for PyPipe in the constructor, as are Comma,
        /// Dot and SemiColon for theirs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyPipe Pipe(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyPipe(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyPunctuator Punctuator(Punctuator kind, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyPunctuator(kind,
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
            }
        [ExcludeFromCodeCoverage]
        public PySemiColon SemiColon(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PySemiColon(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }
        [ExcludeFromCodeCoverage]
        public PyStar Star(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            Zenletia.Common.AST.EmitMetadata md;
            return new PyStar(
                ref CreateEmitMetadata(PyLanguageServices.Instance, comments, out md));
        }

        /// <summary>
        /// Runs once, when the static Instance field is initialized. The lambdas read Instance only
        /// when they are invoked, not while this constructor runs, so the field is already assigned
        /// by the time they are used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private PyEmit() {
            // Assigning to static NewSeparator replaces any earlier factory for PyComma.
            // Separators created afterward come from Instance.Comma(), with emit metadata and
            // default comments.
            SeparatorFactory<PyComma>.NewSeparator = () => Instance.Comma();
            SeparatorFactory<PyDot>.NewSeparator = () => Instance.Dot();
            SeparatorFactory<PyPipe>.NewSeparator = () => Instance.Pipe();
            SeparatorFactory<PySemiColon>.NewSeparator = () => Instance.SemiColon();
        }

        /// <summary>
        /// The constructor is private, so this field holds the only PyEmit, and the separator
        /// registration happens exactly once.
        /// </summary>
        public static readonly PyEmit Instance = new PyEmit();
    }

}

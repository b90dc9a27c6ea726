/*
 * Builds pattern matchers for the Jupyter AST node types and defines the matcher types themselves.
 * The constructor fills the inherited functions table with one Prepare method per node kind,
 * indexed by a JupyterConstants value. Each Prepare method casts a sample node, prepares matchers
 * for its children through base helpers, and returns what a Factory create method makes from them.
 * Each nested matcher checks a node's runtime type and delegates to its child matchers in three
 * ways. Match returns one result and stops at the first failing child, MultiMatchCompound lazily
 * yields every result the children allow, threading the incoming result through them in order, and
 * GenerateMatchinePattern writes the pattern as text.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jupyter.AST;
namespace Snowflake.SnowConvert.Jupyter.AST.AMG
{
    /// <summary>
    /// The attribute excludes the class from code coverage tools. The class is abstract, so only a
    /// subclass can be instantiated. The functions table it fills is inherited from
    /// BaseMatcherProcessor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        #region Matcher rules
        /// <summary>
        /// Prepares the matcher for a JupyterArrayPythonElement from the sample node xP. The
        /// StringPythonElement child goes through PrepareTypeMatcher with the same ctxt, and that
        /// child matcher is passed to Factory, whose result is returned. The direct cast throws
        /// InvalidCastException for any other node type, so the method relies on being reached only
        /// through its own functions slot. It is virtual, and the delegate stored in the
        /// constructor dispatches to a subclass override.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArrayPythonElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterArrayPythonElement)xP;
            return Factory.CreateJupyterArrayPythonElementMatcher(
                PrepareTypeMatcher(m.StringPythonElement, ctxt));
        }

        /// <summary>
        /// Same shape as the Python array case, but reads StringScalaElement. The child matcher is
        /// prepared before the factory call, so an exception inside PrepareTypeMatcher surfaces
        /// before the factory is reached.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArrayScalaElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterArrayScalaElement)xP;
            return Factory.CreateJupyterArrayScalaElementMatcher(
                PrepareTypeMatcher(m.StringScalaElement, ctxt));
        }

        /// <summary>
        /// Prepares the SQL array matcher from the StringSqlElement child alone, so the resulting
        /// matcher constrains only that one property of the node.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareArraySqlElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterArraySqlElement)xP;
            return Factory.CreateJupyterArraySqlElementMatcher(
                PrepareTypeMatcher(m.StringSqlElement, ctxt));
        }

        /// <summary>
        /// The four magic-string Prepare methods from here on differ only in the node type they
        /// cast to and the factory method they call. Each one reads the Command child and prepares
        /// it with PrepareTypeMatcher. This one covers the general variant.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicStringGeneralElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicStringGeneralElement)xP;
            return Factory.CreateJupyterMagicStringGeneralElementMatcher(
                PrepareTypeMatcher(m.Command, ctxt));
        }

        /// <summary>
        /// Python magic-string variant. Command is prepared as a typed child, so the pattern for
        /// this node can nest whatever matcher the base helper builds for Command's value.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicStringPythonElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicStringPythonElement)xP;
            return Factory.CreateJupyterMagicStringPythonElementMatcher(
                PrepareTypeMatcher(m.Command, ctxt));
        }

        /// <summary>
        /// Scala magic-string variant. The cast and the factory call both name the Scala type and
        /// must change together, because the matcher built here tests for that same type when it
        /// runs.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicStringScalaElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicStringScalaElement)xP;
            return Factory.CreateJupyterMagicStringScalaElementMatcher(
                PrepareTypeMatcher(m.Command, ctxt));
        }

        /// <summary>
        /// SQL magic-string variant. Its Command child is still prepared as a typed child, unlike
        /// the plain SQL string element below, which prepares an atom.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicStringSqlElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicStringSqlElement)xP;
            return Factory.CreateJupyterMagicStringSqlElementMatcher(
                PrepareTypeMatcher(m.Command, ctxt));
        }

        /// <summary>
        /// Prepares the Python string element matcher from its Program child. The produced pattern
        /// descends into whatever node Program holds rather than comparing a plain value.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStringPythonElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterStringPythonElement)xP;
            return Factory.CreateJupyterStringPythonElementMatcher(
                PrepareTypeMatcher(m.Program, ctxt));
        }

        /// <summary>
        /// Scala string element. The child read here is Notebook, not Program as in the Python
        /// case, and the matcher built for it matches against that same property.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStringScalaElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterStringScalaElement)xP;
            return Factory.CreateJupyterStringScalaElementMatcher(
                PrepareTypeMatcher(m.Notebook, ctxt));
        }

        /// <summary>
        /// The SQL string element keeps its Text as an atom, so PrepareAtomValueMatcher is used
        /// instead of PrepareTypeMatcher. The matcher for this node later calls MatchAtom and
        /// MultiMatchAtom on that text instead of their compound counterparts.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareStringSqlElementMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterStringSqlElement)xP;
            return Factory.CreateJupyterStringSqlElementMatcher(
                PrepareAtomValueMatcher(m.Text, ctxt));
        }

        /// <summary>
        /// A code cell holds a sequence of JsonMember values, so Member goes through
        /// PrepareCompoundSequenceTypeMatcher. JupyterCodeCellMatcher takes that child as an
        /// ISeqMatcher and matches the list from index 0.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareCodeCellMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterCodeCell)xP;
            return Factory.CreateJupyterCodeCellMatcher(
                PrepareCompoundSequenceTypeMatcher(m.Member, ctxt));
        }

        /// <summary>
        /// Builds a two-part matcher. MagicId is always prepared as an atom. Text is optional on
        /// the node, so it is wrapped by PrepareOptionTypeMatcher, which is called here with false
        /// as its first argument.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicCommandMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicCommand)xP;
            // The HasValue check guards the Value read, so a node without Text never reaches
            // PrepareAtomValueMatcher. In that case null is passed to PrepareOptionTypeMatcher
            // instead.
            return Factory.CreateJupyterMagicCommandMatcher(
                PrepareAtomValueMatcher(m.MagicId, ctxt),
                PrepareOptionTypeMatcher(false, m.Text.HasValue ? PrepareAtomValueMatcher(m.Text.Value, ctxt) : null));
        }

        /// <summary>
        /// Keyword is an atom and Program is a compound child. Both are prepared in that order,
        /// Keyword first, and passed to the factory in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicPythonCommandMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicPythonCommand)xP;
            return Factory.CreateJupyterMagicPythonCommandMatcher(
                PrepareAtomValueMatcher(m.Keyword, ctxt),
                PrepareTypeMatcher(m.Program, ctxt));
        }

        /// <summary>
        /// Scala magic command. Keyword is prepared as an atom and Unit as a typed child, and they
        /// are passed to the factory in that order.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicScalaCommandMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicScalaCommand)xP;
            return Factory.CreateJupyterMagicScalaCommandMatcher(
                PrepareAtomValueMatcher(m.Keyword, ctxt),
                PrepareTypeMatcher(m.Unit, ctxt));
        }

        /// <summary>
        /// SQL magic command. Both Keyword and Text are prepared as atoms, so neither child is
        /// descended into, and the resulting matcher matches both values as atoms.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMagicSqlCommandMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMagicSqlCommand)xP;
            return Factory.CreateJupyterMagicSqlCommandMatcher(
                PrepareAtomValueMatcher(m.Keyword, ctxt),
                PrepareAtomValueMatcher(m.Text, ctxt));
        }

        /// <summary>
        /// Markdown cells are prepared like code cells: Member goes through
        /// PrepareCompoundSequenceTypeMatcher. Only the cell type and the factory method differ.
        /// </summary>
        public virtual Zenletia.Common.Tools.Matching.IMatcher PrepareMarkdownCellMatcher(
            Zenletia.Common.AST.ICompound xP,
            Zenletia.Common.Tools.Matching.IPrepareContext ctxt)
        {
            var m = (JupyterMarkdownCell)xP;
            return Factory.CreateJupyterMarkdownCellMatcher(
                PrepareCompoundSequenceTypeMatcher(m.Member, ctxt));
        }
        #endregion

        /// <summary>
        /// Shared by every Prepare method. The field initializer runs before the constructor body,
        /// so Factory exists before any delegate stored in functions can be invoked. It is a public
        /// mutable field, so replacing it changes which factory later Prepare calls use.
        /// </summary>
        public ASTMatcherFactory Factory = new();

        /// <summary>
        /// Sets the inherited functions table to a 22-slot array and registers sixteen Prepare
        /// methods, each at the index given by its JupyterConstants value. A constant of 22 or more
        /// would throw IndexOutOfRangeException here. Slots this constructor does not assign hold
        /// null unless set later.
        /// </summary>
        public MatcherProcessor()
        {
            // Base constructors run first, so this assignment replaces whatever functions held
            // after BaseMatcherProcessor's constructor finished.
            functions = new Func<Zenletia.Common.AST.ICompound, Zenletia.Common.Tools.Matching.IPrepareContext, Zenletia.Common.Tools.Matching.IMatcher>[22];
            // Only the index matters, not the order of these lines. If two constants shared a
            // value, the later assignment would keep that slot.
            functions[JupyterConstants.ArrayPythonElement] = PrepareArrayPythonElementMatcher;
            functions[JupyterConstants.ArrayScalaElement] = PrepareArrayScalaElementMatcher;
            functions[JupyterConstants.ArraySqlElement] = PrepareArraySqlElementMatcher;
            functions[JupyterConstants.MagicStringGeneralElement] = PrepareMagicStringGeneralElementMatcher;
            functions[JupyterConstants.MagicStringPythonElement] = PrepareMagicStringPythonElementMatcher;
            functions[JupyterConstants.MagicStringScalaElement] = PrepareMagicStringScalaElementMatcher;
            functions[JupyterConstants.MagicStringSqlElement] = PrepareMagicStringSqlElementMatcher;
            functions[JupyterConstants.StringPythonElement] = PrepareStringPythonElementMatcher;
            functions[JupyterConstants.StringScalaElement] = PrepareStringScalaElementMatcher;
            functions[JupyterConstants.StringSqlElement] = PrepareStringSqlElementMatcher;
            functions[JupyterConstants.CodeCell] = PrepareCodeCellMatcher;
            functions[JupyterConstants.MagicCommand] = PrepareMagicCommandMatcher;
            functions[JupyterConstants.MagicPythonCommand] = PrepareMagicPythonCommandMatcher;
            functions[JupyterConstants.MagicScalaCommand] = PrepareMagicScalaCommandMatcher;
            functions[JupyterConstants.MagicSqlCommand] = PrepareMagicSqlCommandMatcher;
            functions[JupyterConstants.MarkdownCell] = PrepareMarkdownCellMatcher;
        }
        /// <summary>
        /// Matches a JupyterArrayPythonElement by delegating its StringPythonElement child to the
        /// matcher given at construction. Its only field is set once in the constructor, so one
        /// instance can be reused for many nodes.
        /// </summary>
        public class JupyterArrayPythonElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher StringPythonElementPropMatcher;
            public JupyterArrayPythonElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher StringPythonElementPropMatcher)
            {
                this.StringPythonElementPropMatcher = StringPythonElementPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any other type, null included, because the is test is
            /// false for null. For a match it starts from a successful result, runs the child
            /// through MatchCompound, and combines the child result into that starting result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterArrayPythonElement))
                {
                    var c = ((JupyterArrayPythonElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = StringPythonElementPropMatcher.MatchCompound(c.StringPythonElement);
                    if (!b.Success)
                    {
                        // The child's failing result is returned as it is rather than
                        // MatchResult.Fail. Combine is skipped, so r never takes in a failed part.
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Yields nothing when the node has another type. Otherwise each result the child
            /// matcher yields for StringPythonElement, seeded with currBs, is yielded in turn. The
            /// method is an iterator, so no matching runs until a caller enumerates it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterArrayPythonElement))
                {
                    var c = ((JupyterArrayPythonElement)(compound));
                    foreach (var b2 in StringPythonElementPropMatcher.MultiMatchCompound(c.StringPythonElement, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// Writes a textual pattern. With a child that writes X, the output is
            /// (JupyterArrayPythonElement _: ((@`_.StringPythonElement` :X))). Three parentheses
            /// open before the child's text and three close after it, so the result balances
            /// whenever the child's text does.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterArrayPythonElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StringPythonElement` :");
                StringPythonElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Scala array counterpart of the matcher above, keyed on JupyterArrayScalaElement and its
        /// StringScalaElement child.
        /// </summary>
        public class JupyterArrayScalaElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher StringScalaElementPropMatcher;
            public JupyterArrayScalaElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher StringScalaElementPropMatcher)
            {
                this.StringScalaElementPropMatcher = StringScalaElementPropMatcher;
            }
            /// <summary>
            /// A null or differently typed node gets MatchResult.Fail without the child matcher
            /// being consulted. Otherwise the result is either the child's failure or r combined
            /// with the child's success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterArrayScalaElement))
                {
                    var c = ((JupyterArrayScalaElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = StringScalaElementPropMatcher.MatchCompound(c.StringScalaElement);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Lazily passes on every result the child matcher produces for StringScalaElement,
            /// each seeded with currBs. If the child yields none, this yields none, and the caller
            /// sees no match.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterArrayScalaElement))
                {
                    var c = ((JupyterArrayScalaElement)(compound));
                    foreach (var b2 in StringScalaElementPropMatcher.MultiMatchCompound(c.StringScalaElement, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// Example: a child pattern Y gives (JupyterArrayScalaElement _:
            /// ((@`_.StringScalaElement` :Y))). Only the type name and the property name differ
            /// from the Python array pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterArrayScalaElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StringScalaElement` :");
                StringScalaElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterArraySqlElement through its StringSqlElement child. That child is
        /// matched as a compound, unlike the Text atom of JupyterStringSqlElement.
        /// </summary>
        public class JupyterArraySqlElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher StringSqlElementPropMatcher;
            public JupyterArraySqlElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher StringSqlElementPropMatcher)
            {
                this.StringSqlElementPropMatcher = StringSqlElementPropMatcher;
            }
            /// <summary>
            /// The type test comes first so the cast below cannot throw. A node of any other type
            /// gets MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterArraySqlElement))
                {
                    var c = ((JupyterArraySqlElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = StringSqlElementPropMatcher.MatchCompound(c.StringSqlElement);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// b starts as currBs and is overwritten with each child result before it is yielded.
            /// With a single child, the reassignment affects nothing but the yielded value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterArraySqlElement))
                {
                    var c = ((JupyterArraySqlElement)(compound));
                    foreach (var b2 in StringSqlElementPropMatcher.MultiMatchCompound(c.StringSqlElement, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern Z, the output is (JupyterArraySqlElement _:
            /// ((@`_.StringSqlElement` :Z))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterArraySqlElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StringSqlElement` :");
                StringSqlElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// First of four matchers with the same shape over a Command child. They differ only in the
        /// node type tested and the type name written into the pattern.
        /// </summary>
        public class JupyterMagicStringGeneralElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher;
            public JupyterMagicStringGeneralElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// Command is read only after the type test passes. A failed Command match is returned
            /// directly, and a successful one is folded into a fresh successful result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicStringGeneralElement))
                {
                    var c = ((JupyterMagicStringGeneralElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = CommandPropMatcher.MatchCompound(c.Command);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Each result the Command matcher yields is passed on unchanged, in the child
            /// matcher's order, starting from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicStringGeneralElement))
                {
                    var c = ((JupyterMagicStringGeneralElement)(compound));
                    foreach (var b2 in CommandPropMatcher.MultiMatchCompound(c.Command, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern P, the output is (JupyterMagicStringGeneralElement _:
            /// ((@`_.Command` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicStringGeneralElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Command` :");
                CommandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Python variant of the Command-child matcher. The type test is on
        /// JupyterMagicStringPythonElement, so which nodes pass depends on that type, not merely on
        /// having a Command child.
        /// </summary>
        public class JupyterMagicStringPythonElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher;
            public JupyterMagicStringPythonElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// Same one-child flow as the general variant. The result is Fail on a type mismatch,
            /// the child's own failure if Command does not match, and otherwise r combined with the
            /// child result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicStringPythonElement))
                {
                    var c = ((JupyterMagicStringPythonElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = CommandPropMatcher.MatchCompound(c.Command);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Streams the Command matcher's results for this node. A caller that stops enumerating
            /// early also stops the child's enumeration, because the foreach is suspended at the
            /// yield.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicStringPythonElement))
                {
                    var c = ((JupyterMagicStringPythonElement)(compound));
                    foreach (var b2 in CommandPropMatcher.MultiMatchCompound(c.Command, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern P, the output is (JupyterMagicStringPythonElement _:
            /// ((@`_.Command` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicStringPythonElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Command` :");
                CommandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Scala variant of the Command-child matcher, testing for JupyterMagicStringScalaElement.
        /// </summary>
        public class JupyterMagicStringScalaElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher;
            public JupyterMagicStringScalaElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// The type test is evaluated before the Command child is touched. A result other than
            /// Fail therefore always comes from this node's Command.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicStringScalaElement))
                {
                    var c = ((JupyterMagicStringScalaElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = CommandPropMatcher.MatchCompound(c.Command);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// If the node is not a JupyterMagicStringScalaElement the enumeration is empty.
            /// Otherwise it is exactly the Command matcher's enumeration seeded with currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicStringScalaElement))
                {
                    var c = ((JupyterMagicStringScalaElement)(compound));
                    foreach (var b2 in CommandPropMatcher.MultiMatchCompound(c.Command, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern P, the output is (JupyterMagicStringScalaElement _:
            /// ((@`_.Command` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicStringScalaElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Command` :");
                CommandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// SQL variant of the Command-child matcher, testing for JupyterMagicStringSqlElement.
        /// Command is matched as a compound here too.
        /// </summary>
        public class JupyterMagicStringSqlElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher;
            public JupyterMagicStringSqlElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// One child check: the result is Fail for another type, the Command failure as
            /// returned, or the combined success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicStringSqlElement))
                {
                    var c = ((JupyterMagicStringSqlElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = CommandPropMatcher.MatchCompound(c.Command);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// currBs flows into the Command matcher, and whatever it yields comes out unchanged,
            /// one result at a time.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicStringSqlElement))
                {
                    var c = ((JupyterMagicStringSqlElement)(compound));
                    foreach (var b2 in CommandPropMatcher.MultiMatchCompound(c.Command, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern P, the output is (JupyterMagicStringSqlElement _:
            /// ((@`_.Command` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicStringSqlElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Command` :");
                CommandPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterStringPythonElement through its Program child, which is matched as a
        /// compound.
        /// </summary>
        public class JupyterStringPythonElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher ProgramPropMatcher;
            public JupyterStringPythonElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher ProgramPropMatcher)
            {
                this.ProgramPropMatcher = ProgramPropMatcher;
            }
            /// <summary>
            /// Program is matched with MatchCompound only after the type test passes. Its failure
            /// is returned directly, and its success is combined into r.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterStringPythonElement))
                {
                    var c = ((JupyterStringPythonElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = ProgramPropMatcher.MatchCompound(c.Program);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Each result the Program matcher yields, starting from currBs, is yielded in turn. A
            /// wrong node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterStringPythonElement))
                {
                    var c = ((JupyterStringPythonElement)(compound));
                    foreach (var b2 in ProgramPropMatcher.MultiMatchCompound(c.Program, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern Q, the output is (JupyterStringPythonElement _: ((@`_.Program`
            /// :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterStringPythonElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Program` :");
                ProgramPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterStringScalaElement through its Notebook child. The property differs
        /// from the Python string matcher, which reads Program.
        /// </summary>
        public class JupyterStringScalaElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher NotebookPropMatcher;
            public JupyterStringScalaElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher NotebookPropMatcher)
            {
                this.NotebookPropMatcher = NotebookPropMatcher;
            }
            /// <summary>
            /// Type test, then MatchCompound on Notebook. The child's failure is returned
            /// unchanged, and success is combined into r.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterStringScalaElement))
                {
                    var c = ((JupyterStringScalaElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = NotebookPropMatcher.MatchCompound(c.Notebook);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Passes on the Notebook matcher's results seeded with currBs, or nothing if the node
            /// is another type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterStringScalaElement))
                {
                    var c = ((JupyterStringScalaElement)(compound));
                    foreach (var b2 in NotebookPropMatcher.MultiMatchCompound(c.Notebook, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern Q, the output is (JupyterStringScalaElement _: ((@`_.Notebook`
            /// :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterStringScalaElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Notebook` :");
                NotebookPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterStringSqlElement on its Text, the only atom-valued single child among
        /// the one-child matchers in this class.
        /// </summary>
        public class JupyterStringSqlElementMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher;
            public JupyterStringSqlElementMatcher(
                Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher)
            {
                this.TextPropMatcher = TextPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterStringSqlElement))
                {
                    var c = ((JupyterStringSqlElement)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // MatchAtom, not MatchCompound, because Text is held as an atom value. The
                    // matcher passed in must therefore support atom matching.
                    var b = TextPropMatcher.MatchAtom(c.Text);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Same iterator shape as the compound cases, but the child is asked for atom results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterStringSqlElement))
                {
                    var c = ((JupyterStringSqlElement)(compound));
                    // MultiMatchAtom is the atom counterpart of MultiMatchCompound. It is seeded
                    // with currBs and yields each result it accepts for Text.
                    foreach (var b2 in TextPropMatcher.MultiMatchAtom(c.Text, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a child pattern T, the output is (JupyterStringSqlElement _: ((@`_.Text` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterStringSqlElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterCodeCell on its Member list. The child is an ISeqMatcher over
        /// JsonMember rather than a plain IMatcher, because Member holds a sequence.
        /// </summary>
        public class JupyterCodeCellMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Snowflake.SnowConvert.Json.AST.JsonMember> MemberPropMatcher;
            public JupyterCodeCellMatcher(
                Zenletia.Common.Tools.Matching.ISeqMatcher<Snowflake.SnowConvert.Json.AST.JsonMember> MemberPropMatcher)
            {
                this.MemberPropMatcher = MemberPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterCodeCell))
                {
                    var c = ((JupyterCodeCell)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The sequence matcher starts at index 0 of Member, so matching begins with
                    // the first element. How many elements it must consume is decided by the
                    // sequence matcher.
                    var b = MemberPropMatcher.Match(0, c.Member);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Wrong types yield nothing. Otherwise the sequence matcher's MultiMatch results from
            /// index 0, seeded with currBs, are yielded one by one.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterCodeCell))
                {
                    var c = ((JupyterCodeCell)(compound));
                    foreach (var b2 in MemberPropMatcher.MultiMatch(0, c.Member, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a sequence pattern S, the output is (JupyterCodeCell _: ((@`_.Member` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterCodeCell _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Member` :");
                MemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterMagicCommand on its MagicId atom and its optional Text. MagicId is
        /// always checked first.
        /// </summary>
        public class JupyterMagicCommandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher MagicIdPropMatcher;
            /// <summary>
            /// Its Specified flag is compared with the node's Text.HasValue, and its Matcher is
            /// used only when both are true.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher;
            public JupyterMagicCommandMatcher(
                Zenletia.Common.Tools.Matching.IMatcher MagicIdPropMatcher,
                Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher)
            {
                this.MagicIdPropMatcher = MagicIdPropMatcher;
                this.TextPropMatcher = TextPropMatcher;
            }
            /// <summary>
            /// MagicId is matched as an atom, and a failure there ends the match before Text is
            /// looked at.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicCommand))
                {
                    var c = ((JupyterMagicCommand)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = MagicIdPropMatcher.MatchAtom(c.MagicId);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    // Text is checked by presence first. Both present means the inner matcher
                    // decides; both absent means success. For example, a node with Text against a
                    // TextPropMatcher whose Specified is false fails, and so does a node without
                    // Text against one whose Specified is true.
                    if ((c.Text.HasValue && TextPropMatcher.Specified))
                    {
                        b = TextPropMatcher.Matcher.MatchAtom(c.Text.Value);
                    }
                    else if ((!(c.Text.HasValue) && !(TextPropMatcher.Specified)))
                    {
                        b = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // A mismatch in presence fails even when MagicId matched. The shared check
                        // below then returns this Fail before Combine.
                        b = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// For each MagicId result, the Text branch runs with that result as its seed. Yields
            /// happen only in the innermost successful paths.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicCommand))
                {
                    var c = ((JupyterMagicCommand)(compound));
                    foreach (var b2 in MagicIdPropMatcher.MultiMatchAtom(c.MagicId, b, ctxt))
                    {
                        b = b2;
                        // The presence test does not depend on b2, so the same branch is taken on
                        // every pass of the outer loop.
                        if ((c.Text.HasValue && TextPropMatcher.Specified))
                        {
                            foreach (var b3 in TextPropMatcher.Matcher.MultiMatchAtom(c.Text.Value, b, ctxt))
                            {
                                b = b3;
                                yield return b;
                            }
                        }
                        else if ((!(c.Text.HasValue) && !(TextPropMatcher.Specified)))
                        {
                            // With Text absent on both sides, each MagicId result is yielded as it
                            // is.
                            yield return b;
                        }
                        else
                        {
                            // On a presence mismatch the loop ends at its first pass, so the whole
                            // enumeration is empty even if MagicId had several results.
                            break;
                        }
                    }
                }
            }
            /// <summary>
            /// Children are joined with &amp;. With MagicId pattern M and Text pattern T, the
            /// output is (JupyterMagicCommand _: ((@`_.MagicId` :M)&amp;(@`_.Text` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicCommand _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MagicId` :");
                MagicIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterMagicPythonCommand on its Keyword atom and its Program child, checked
        /// in that order.
        /// </summary>
        public class JupyterMagicPythonCommandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher ProgramPropMatcher;
            public JupyterMagicPythonCommandMatcher(
                Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher,
                Zenletia.Common.Tools.Matching.IMatcher ProgramPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ProgramPropMatcher = ProgramPropMatcher;
            }
            /// <summary>
            /// Keyword is matched first and Program second, and each is combined into r only after
            /// it succeeds. If Keyword fails, Program is never examined and Keyword's failure is
            /// returned.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicPythonCommand))
                {
                    var c = ((JupyterMagicPythonCommand)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    b = ProgramPropMatcher.MatchCompound(c.Program);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Nested iterators: every Keyword result seeds a separate Program enumeration. For
            /// example, two Keyword results with three Program results each give up to six yielded
            /// results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicPythonCommand))
                {
                    var c = ((JupyterMagicPythonCommand)(compound));
                    foreach (var b2 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, b, ctxt))
                    {
                        // b is reset to the current Keyword result at the top of each outer pass.
                        // The value left by the inner loop therefore never seeds the next Program
                        // enumeration.
                        b = b2;
                        foreach (var b3 in ProgramPropMatcher.MultiMatchCompound(c.Program, b, ctxt))
                        {
                            b = b3;
                            yield return b;
                        }
                    }
                }
            }
            /// <summary>
            /// With patterns K and Q, the output is (JupyterMagicPythonCommand _: ((@`_.Keyword`
            /// :K)&amp;(@`_.Program` :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicPythonCommand _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Program` :");
                ProgramPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterMagicScalaCommand on its Keyword atom and its Unit child.
        /// </summary>
        public class JupyterMagicScalaCommandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher UnitPropMatcher;
            public JupyterMagicScalaCommandMatcher(
                Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher,
                Zenletia.Common.Tools.Matching.IMatcher UnitPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.UnitPropMatcher = UnitPropMatcher;
            }
            /// <summary>
            /// Keyword is matched with MatchAtom and Unit with MatchCompound, in that order. The
            /// first failure is returned as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicScalaCommand))
                {
                    var c = ((JupyterMagicScalaCommand)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    b = UnitPropMatcher.MatchCompound(c.Unit);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Each Keyword result seeds a full Unit enumeration. If Keyword yields nothing, Unit
            /// is never matched and nothing is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicScalaCommand))
                {
                    var c = ((JupyterMagicScalaCommand)(compound));
                    foreach (var b2 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, b, ctxt))
                    {
                        b = b2;
                        // The seed is the current Keyword result, because b was just set from b2.
                        // Each yielded result therefore builds on exactly one Keyword result.
                        foreach (var b3 in UnitPropMatcher.MultiMatchCompound(c.Unit, b, ctxt))
                        {
                            b = b3;
                            yield return b;
                        }
                    }
                }
            }
            /// <summary>
            /// With patterns K and U, the output is (JupyterMagicScalaCommand _: ((@`_.Keyword`
            /// :K)&amp;(@`_.Unit` :U))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicScalaCommand _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Unit` :");
                UnitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterMagicSqlCommand on two atoms, Keyword and Text. It never descends into
        /// a compound child.
        /// </summary>
        public class JupyterMagicSqlCommandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher;
            public JupyterMagicSqlCommandMatcher(
                Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher,
                Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.TextPropMatcher = TextPropMatcher;
            }
            /// <summary>
            /// Both children go through MatchAtom. Keyword's failure stops the match before Text is
            /// read, and the result holds both parts only when both succeed.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMagicSqlCommand))
                {
                    var c = ((JupyterMagicSqlCommand)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    b = TextPropMatcher.MatchAtom(c.Text);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Pairs every Keyword atom result with every Text atom result seeded from it, yielding
            /// lazily in Keyword-major order.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMagicSqlCommand))
                {
                    var c = ((JupyterMagicSqlCommand)(compound));
                    foreach (var b2 in KeywordPropMatcher.MultiMatchAtom(c.Keyword, b, ctxt))
                    {
                        b = b2;
                        // b is reset to the current Keyword result at the top of each outer pass.
                        // Overwriting it here therefore does not leak into the next Keyword
                        // result's Text enumeration.
                        foreach (var b3 in TextPropMatcher.MultiMatchAtom(c.Text, b, ctxt))
                        {
                            b = b3;
                            yield return b;
                        }
                    }
                }
            }
            /// <summary>
            /// With patterns K and T, the output is (JupyterMagicSqlCommand _: ((@`_.Keyword`
            /// :K)&amp;(@`_.Text` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMagicSqlCommand _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                TextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JupyterMarkdownCell on its Member sequence, with the same logic as the code
        /// cell matcher but a different type test.
        /// </summary>
        public class JupyterMarkdownCellMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Snowflake.SnowConvert.Json.AST.JsonMember> MemberPropMatcher;
            public JupyterMarkdownCellMatcher(
                Zenletia.Common.Tools.Matching.ISeqMatcher<Snowflake.SnowConvert.Json.AST.JsonMember> MemberPropMatcher)
            {
                this.MemberPropMatcher = MemberPropMatcher;
            }
            /// <summary>
            /// The node type is checked, and then Member is matched by the sequence matcher from
            /// index 0. A sequence failure is returned unchanged.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is JupyterMarkdownCell))
                {
                    var c = ((JupyterMarkdownCell)(compound));
                    var r = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var b = MemberPropMatcher.Match(0, c.Member);
                    if (!b.Success)
                    {
                        return b;
                    }
                    r = r.Combine(b);
                    return r;
                }
                return Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            /// <summary>
            /// Yields each result of the sequence matcher's MultiMatch from index 0 seeded with
            /// currBs, or nothing for another node type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(
                Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs,
                Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var b = currBs;
                if ((compound is JupyterMarkdownCell))
                {
                    var c = ((JupyterMarkdownCell)(compound));
                    foreach (var b2 in MemberPropMatcher.MultiMatch(0, c.Member, b, ctxt))
                    {
                        b = b2;
                        yield return b;
                    }
                }
            }
            /// <summary>
            /// With a sequence pattern S, the output is (JupyterMarkdownCell _: ((@`_.Member`
            /// :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JupyterMarkdownCell _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Member` :");
                MemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}

/*
 * Turns Databricks notebook nodes (magic commands, magic elements, implicit-import elements and
 * string elements) into matcher objects, and defines those matchers. The constructor fills the
 * inherited `functions` table so that each DbxConstants node kind index leads to one Prepare
 * method. Each Prepare method casts the example node, builds child matchers for its properties
 * through PrepareAtomValueMatcher or PrepareTypeMatcher, and hands them to Factory. Each nested
 * matcher class checks a candidate node's runtime type and runs its stored child matchers over the
 * same properties, in three forms: a one-shot Match, a lazy backtracking MultiMatchCompound, or
 * pattern text from GenerateMatchinePattern. A property prepared as an atom value is matched with
 * the atom calls, and one prepared as a type is matched with the compound calls; every property in
 * the file keeps that pairing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Databricks.AST.AMG
{
#pragma warning disable CS8669
    /// <summary>
    /// Abstract, so it is only usable through a subclass, which may override any Prepare method
    /// because each one is virtual; the ExcludeFromCodeCoverage attribute keeps the class out of
    /// code coverage figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Every Prepare method below builds its result through this instance. The field is public
        /// and writable, so assigning another factory changes what all of them return.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();
        /// <summary>
        /// Runs before any subclass constructor body, so a subclass finds the table already filled
        /// and can overwrite single entries afterwards.
        /// </summary>
        public MatcherProcessor()
        {
            // Assigns a new array of 16 slots, indexed by the DbxConstants kind values. A slot not
            // assigned below stays null, and a kind constant of 16 or more would throw
            // IndexOutOfRangeException on its assignment.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[16];
            // Each entry is a method group converted to Func<ICompound, IPrepareContext, IMatcher>
            // and bound to this instance. Because the methods are virtual, the delegate calls a
            // subclass override when one exists.
            functions[DbxConstants.MagicCommand] = PrepareMagicCommandMatcher;
            functions[DbxConstants.MagicPythonCommand] = PrepareMagicPythonCommandMatcher;
            functions[DbxConstants.MagicScalaCommand] = PrepareMagicScalaCommandMatcher;
            functions[DbxConstants.MagicSqlCommand] = PrepareMagicSqlCommandMatcher;
            functions[DbxConstants.MagicOtherElement] = PrepareMagicOtherElementMatcher;
            functions[DbxConstants.MagicPythonElement] = PrepareMagicPythonElementMatcher;
            functions[DbxConstants.MagicScalaElement] = PrepareMagicScalaElementMatcher;
            functions[DbxConstants.MagicSqlElement] = PrepareMagicSqlElementMatcher;
            functions[DbxConstants.PythonImplicitImportsElement] = PreparePythonImplicitImportsElementMatcher;
            functions[DbxConstants.ScalaImplicitImportsElement] = PrepareScalaImplicitImportsElementMatcher;
            functions[DbxConstants.StringPythonElement] = PrepareStringPythonElementMatcher;
            functions[DbxConstants.StringScalaElement] = PrepareStringScalaElementMatcher;
            functions[DbxConstants.StringSqlElement] = PrepareStringSqlElementMatcher;
        }

        /// <summary>
        /// Casts the example node to DbxMagicCommand, so any other node type throws
        /// InvalidCastException here. Name and Text are both cast to Atom and become value
        /// matchers, passed on in the same (Name, Text) order that DbxMagicCommandMatcher's
        /// constructor takes.
        /// </summary>
        public virtual IMatcher PrepareMagicCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicCommand)xP;

            return Factory.CreateDbxMagicCommandMatcher(
                PrepareAtomValueMatcher((Atom)x.Name, ctxt),
                PrepareAtomValueMatcher((Atom)x.Text, ctxt)
            );
        }

        /// <summary>
        /// Name stays an atom value matcher as in the plain magic command. Unit is a compound, so
        /// it goes through PrepareTypeMatcher, and DbxMagicPythonCommandMatcher later runs it with
        /// MatchCompound and MultiMatchCompound.
        /// </summary>
        public virtual IMatcher PrepareMagicPythonCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicPythonCommand)xP;

            return Factory.CreateDbxMagicPythonCommandMatcher(
                PrepareAtomValueMatcher((Atom)x.Name, ctxt),
                PrepareTypeMatcher((ICompound)x.Unit, ctxt)
            );
        }

        /// <summary>
        /// Same shape as the Python command: Name as an atom value matcher and Unit as a compound
        /// type matcher, passed to Factory in that order.
        /// </summary>
        public virtual IMatcher PrepareMagicScalaCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicScalaCommand)xP;

            return Factory.CreateDbxMagicScalaCommandMatcher(
                PrepareAtomValueMatcher((Atom)x.Name, ctxt),
                PrepareTypeMatcher((ICompound)x.Unit, ctxt)
            );
        }

        /// <summary>
        /// Unlike the Python and Scala commands, this Unit is cast to Atom and prepared by value.
        /// DbxMagicSqlCommandMatcher therefore runs it with MatchAtom and MultiMatchAtom. Turning
        /// one side into a compound without the other would break that pairing.
        /// </summary>
        public virtual IMatcher PrepareMagicSqlCommandMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicSqlCommand)xP;

            return Factory.CreateDbxMagicSqlCommandMatcher(
                PrepareAtomValueMatcher((Atom)x.Name, ctxt),
                PrepareAtomValueMatcher((Atom)x.Unit, ctxt)
            );
        }

        /// <summary>
        /// Element nodes wrap one Command compound, and only that property becomes a matcher,
        /// through PrepareTypeMatcher; a node that is not a DbxMagicOtherElement throws at the
        /// cast.
        /// </summary>
        public virtual IMatcher PrepareMagicOtherElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicOtherElement)xP;

            return Factory.CreateDbxMagicOtherElementMatcher(
                PrepareTypeMatcher((ICompound)x.Command, ctxt)
            );
        }

        /// <summary>
        /// Same single-property pattern as PrepareMagicOtherElementMatcher, for
        /// DbxMagicPythonElement.
        /// </summary>
        public virtual IMatcher PrepareMagicPythonElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicPythonElement)xP;

            return Factory.CreateDbxMagicPythonElementMatcher(
                PrepareTypeMatcher((ICompound)x.Command, ctxt)
            );
        }

        /// <summary>
        /// Same single-property pattern, for DbxMagicScalaElement; Command is prepared as a
        /// compound type matcher.
        /// </summary>
        public virtual IMatcher PrepareMagicScalaElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicScalaElement)xP;

            return Factory.CreateDbxMagicScalaElementMatcher(
                PrepareTypeMatcher((ICompound)x.Command, ctxt)
            );
        }

        /// <summary>
        /// Same single-property pattern, for DbxMagicSqlElement; here Command is a compound,
        /// whereas the Unit of DbxMagicSqlCommand is an atom.
        /// </summary>
        public virtual IMatcher PrepareMagicSqlElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxMagicSqlElement)xP;

            return Factory.CreateDbxMagicSqlElementMatcher(
                PrepareTypeMatcher((ICompound)x.Command, ctxt)
            );
        }

        /// <summary>
        /// This element exposes its content as Program rather than Unit, and it is prepared as a
        /// compound type matcher.
        /// </summary>
        public virtual IMatcher PreparePythonImplicitImportsElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxPythonImplicitImportsElement)xP;

            return Factory.CreateDbxPythonImplicitImportsElementMatcher(
                PrepareTypeMatcher((ICompound)x.Program, ctxt)
            );
        }

        /// <summary>
        /// The Scala counterpart of the implicit-imports case exposes Unit instead of Program, also
        /// prepared as a compound type matcher.
        /// </summary>
        public virtual IMatcher PrepareScalaImplicitImportsElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxScalaImplicitImportsElement)xP;

            return Factory.CreateDbxScalaImplicitImportsElementMatcher(
                PrepareTypeMatcher((ICompound)x.Unit, ctxt)
            );
        }

        /// <summary>
        /// Follows the implicit-imports shape: one Program compound turned into a type matcher for
        /// DbxStringPythonElementMatcher.
        /// </summary>
        public virtual IMatcher PrepareStringPythonElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxStringPythonElement)xP;

            return Factory.CreateDbxStringPythonElementMatcher(
                PrepareTypeMatcher((ICompound)x.Program, ctxt)
            );
        }

        /// <summary>
        /// One Unit compound turned into a type matcher, matched later with the compound calls.
        /// </summary>
        public virtual IMatcher PrepareStringScalaElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxStringScalaElement)xP;

            return Factory.CreateDbxStringScalaElementMatcher(
                PrepareTypeMatcher((ICompound)x.Unit, ctxt)
            );
        }

        /// <summary>
        /// The only string element whose Unit is cast to Atom; it gets a value matcher, which
        /// DbxStringSqlElementMatcher runs with MatchAtom and MultiMatchAtom.
        /// </summary>
        public virtual IMatcher PrepareStringSqlElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (DbxStringSqlElement)xP;

            return Factory.CreateDbxStringSqlElementMatcher(
                PrepareAtomValueMatcher((Atom)x.Unit, ctxt)
            );
        }

        /// <summary>
        /// Matches a DbxMagicCommand whose Name and Text atoms both satisfy the child matchers
        /// given at construction; the same two children serve Match, MultiMatchCompound and
        /// GenerateMatchinePattern.
        /// </summary>
        public class DbxMagicCommandMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the node's Name atom; assigned only in the constructor.
            /// </summary>
            IMatcher NamePropMatcher;
            IMatcher TextPropMatcher;
            public DbxMagicCommandMatcher(IMatcher NamePropMatcher, IMatcher TextPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TextPropMatcher = TextPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for a node of another type. Otherwise it starts from a
            /// success and merges in Name's result, then Text's. It stops at the first failing
            /// child and returns that child's own result: if Name matches but Text does not, the
            /// caller receives the Text failure and whatever Name produced is dropped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Result for a type mismatch, and also for a null compound, because an is test on
                // null is false.
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicCommand)
                {
                    DbxMagicCommand _ = (DbxMagicCommand)compound;
                    // Seed that the child results are combined into; on the success path it is the
                    // starting value for both Combine calls.
                    result = new MatchResult(true);
                    IMatchResult nameProp = NamePropMatcher.MatchAtom(_.Name);
                    // Short-circuit: Text is never examined when Name fails.
                    if (!nameProp.Success)
                        return nameProp;
                    result = result.Combine(nameProp);

                    IMatchResult textProp = TextPropMatcher.MatchAtom(_.Text);
                    if (!textProp.Success)
                        return textProp;
                    result = result.Combine(textProp);

                }
                return result;
            }
            /// <summary>
            /// A lazy iterator, so nothing runs until the caller enumerates. Each Name alternative
            /// is extended by every Text alternative: if Name yields 2 results and Text yields 3
            /// for each, up to 6 results come out. A node of another type yields an empty sequence
            /// rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicCommand)
                {
                    DbxMagicCommand _ = (DbxMagicCommand)compound;
                    // currBs is the caller's current binding state, and each Name alternative is
                    // searched starting from it.
                    foreach (var item1 in NamePropMatcher.MultiMatchAtom(_.Name, result, ctxt))
                    {
                        // Reassigning result before the inner call makes Text's search extend this
                        // Name alternative. On the next outer pass it is overwritten with the new
                        // item1, so Text bindings from one Name alternative do not carry into the
                        // next.
                        result = item1;
                        foreach (var item2 in TextPropMatcher.MultiMatchAtom(_.Text, result, ctxt))
                        {
                            result = item2;
                            // Each complete Name-and-Text combination is yielded. Further
                            // backtracking happens only if the caller keeps enumerating.
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes this matcher as text into builder, and each child writes its own part in
            /// place. For child patterns N and T the output is "(DbxMagicCommand _: ((@`_.Name`
            /// :N)&amp;(@`_.Text` :T)))". There are four opening and four closing parentheses, so a
            /// change to one Append needs a matching change on the other side.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicCommand _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Name` :");
                        NamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    // The & joins the property clauses; the single-property matchers below write
                    // none.
                    builder.Append("&");

                    builder.Append("(");
                    {
                        builder.Append("@`_.Text` :");
                        TextPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DbxMagicPythonCommand with Name handled as an atom and Unit as a nested
        /// compound handed to Unit's own matcher.
        /// </summary>
        public class DbxMagicPythonCommandMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            IMatcher UnitPropMatcher;
            public DbxMagicPythonCommandMatcher(IMatcher NamePropMatcher, IMatcher UnitPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.UnitPropMatcher = UnitPropMatcher;
            }
            /// <summary>
            /// Same order as DbxMagicCommandMatcher.Match: type check, then Name, then Unit. The
            /// first failing child's result is returned as is, and a wrong type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicPythonCommand)
                {
                    DbxMagicPythonCommand _ = (DbxMagicPythonCommand)compound;
                    result = new MatchResult(true);
                    IMatchResult nameProp = NamePropMatcher.MatchAtom(_.Name);
                    if (!nameProp.Success)
                        return nameProp;
                    result = result.Combine(nameProp);

                    // Uses MatchCompound, not MatchAtom, because Unit was prepared with
                    // PrepareTypeMatcher.
                    IMatchResult unitProp = UnitPropMatcher.MatchCompound(_.Unit);
                    if (!unitProp.Success)
                        return unitProp;
                    result = result.Combine(unitProp);

                }
                return result;
            }
            /// <summary>
            /// Yields Name alternatives crossed with Unit alternatives, lazily; for a node of
            /// another type the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicPythonCommand)
                {
                    DbxMagicPythonCommand _ = (DbxMagicPythonCommand)compound;
                    foreach (var item1 in NamePropMatcher.MultiMatchAtom(_.Name, result, ctxt))
                    {
                        result = item1;
                        // Unit's search starts from the Name binding just chosen, so both
                        // properties add to one result.
                        foreach (var item2 in UnitPropMatcher.MultiMatchCompound(_.Unit, result, ctxt))
                        {
                            result = item2;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// For child patterns N and U the output is "(DbxMagicPythonCommand _: ((@`_.Name`
            /// :N)&amp;(@`_.Unit` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicPythonCommand _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Name` :");
                        NamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    {
                        builder.Append("@`_.Unit` :");
                        UnitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Scala command counterpart of DbxMagicPythonCommandMatcher, with the same split of Name
        /// as an atom and Unit as a compound.
        /// </summary>
        public class DbxMagicScalaCommandMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            IMatcher UnitPropMatcher;
            public DbxMagicScalaCommandMatcher(IMatcher NamePropMatcher, IMatcher UnitPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.UnitPropMatcher = UnitPropMatcher;
            }
            /// <summary>
            /// Type check, then Name, then Unit. A failing child's own result is returned, and
            /// nothing after it runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicScalaCommand)
                {
                    DbxMagicScalaCommand _ = (DbxMagicScalaCommand)compound;
                    result = new MatchResult(true);
                    IMatchResult nameProp = NamePropMatcher.MatchAtom(_.Name);
                    if (!nameProp.Success)
                        return nameProp;
                    result = result.Combine(nameProp);

                    IMatchResult unitProp = UnitPropMatcher.MatchCompound(_.Unit);
                    if (!unitProp.Success)
                        return unitProp;
                    result = result.Combine(unitProp);

                }
                return result;
            }
            /// <summary>
            /// Unit's enumeration restarts for every Name alternative, with that alternative as its
            /// start state; each combination is yielded in turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicScalaCommand)
                {
                    DbxMagicScalaCommand _ = (DbxMagicScalaCommand)compound;
                    foreach (var item1 in NamePropMatcher.MultiMatchAtom(_.Name, result, ctxt))
                    {
                        result = item1;
                        foreach (var item2 in UnitPropMatcher.MultiMatchCompound(_.Unit, result, ctxt))
                        {
                            result = item2;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// Same text layout as the Python command, headed by the type name
            /// DbxMagicScalaCommand.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicScalaCommand _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Name` :");
                        NamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    {
                        builder.Append("@`_.Unit` :");
                        UnitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Both Name and Unit are atoms here, matching how PrepareMagicSqlCommandMatcher built the
        /// two children.
        /// </summary>
        public class DbxMagicSqlCommandMatcher : BaseTypeMatcher
        {
            IMatcher NamePropMatcher;
            IMatcher UnitPropMatcher;
            public DbxMagicSqlCommandMatcher(IMatcher NamePropMatcher, IMatcher UnitPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.UnitPropMatcher = UnitPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicSqlCommand)
                {
                    DbxMagicSqlCommand _ = (DbxMagicSqlCommand)compound;
                    result = new MatchResult(true);
                    // Name is cast to Atom before the atom match, and a runtime value of another
                    // type throws InvalidCastException.
                    IMatchResult nameProp = NamePropMatcher.MatchAtom((Atom)_.Name);
                    if (!nameProp.Success)
                        return nameProp;
                    result = result.Combine(nameProp);

                    // Unit is also cast to Atom and handed to MatchAtom rather than MatchCompound,
                    // because its matcher came from PrepareAtomValueMatcher.
                    IMatchResult unitProp = UnitPropMatcher.MatchAtom((Atom)_.Unit);
                    if (!unitProp.Success)
                        return unitProp;
                    result = result.Combine(unitProp);

                }
                return result;
            }
            /// <summary>
            /// Both levels use MultiMatchAtom and pass the properties without casts. Unit
            /// alternatives are nested inside each Name alternative and yielded lazily.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicSqlCommand)
                {
                    DbxMagicSqlCommand _ = (DbxMagicSqlCommand)compound;
                    foreach (var item1 in NamePropMatcher.MultiMatchAtom(_.Name, result, ctxt))
                    {
                        result = item1;
                        foreach (var item2 in UnitPropMatcher.MultiMatchAtom(_.Unit, result, ctxt))
                        {
                            result = item2;
                            yield return result;
                        }
                    }
                }
            }
            /// <summary>
            /// For child patterns N and U the output is "(DbxMagicSqlCommand _: ((@`_.Name`
            /// :N)&amp;(@`_.Unit` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicSqlCommand _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Name` :");
                        NamePropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    {
                        builder.Append("@`_.Unit` :");
                        UnitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-property matcher: a DbxMagicOtherElement matches when its Command node satisfies
        /// the one child matcher.
        /// </summary>
        public class DbxMagicOtherElementMatcher : BaseTypeMatcher
        {
            IMatcher CommandPropMatcher;
            public DbxMagicOtherElementMatcher(IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// A non-matching type returns MatchResult.Fail. Otherwise the result is either
            /// Command's own failure, or a success seed combined with Command's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicOtherElement)
                {
                    DbxMagicOtherElement _ = (DbxMagicOtherElement)compound;
                    result = new MatchResult(true);
                    IMatchResult commandProp = CommandPropMatcher.MatchCompound(_.Command);
                    if (!commandProp.Success)
                        return commandProp;
                    result = result.Combine(commandProp);

                }
                return result;
            }
            /// <summary>
            /// Yields exactly what the Command matcher yields, one for one, starting from currBs;
            /// nothing is yielded for another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicOtherElement)
                {
                    DbxMagicOtherElement _ = (DbxMagicOtherElement)compound;
                    foreach (var item1 in CommandPropMatcher.MultiMatchCompound(_.Command, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern C the output is "(DbxMagicOtherElement _: ((@`_.Command` :C)))";
            /// there is no &amp; because only one property is matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicOtherElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Command` :");
                        CommandPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// DbxMagicPythonElement counterpart of DbxMagicOtherElementMatcher, with one Command
        /// compound.
        /// </summary>
        public class DbxMagicPythonElementMatcher : BaseTypeMatcher
        {
            IMatcher CommandPropMatcher;
            public DbxMagicPythonElementMatcher(IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// Type check, then Command; returns Command's own failure, or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicPythonElement)
                {
                    DbxMagicPythonElement _ = (DbxMagicPythonElement)compound;
                    result = new MatchResult(true);
                    IMatchResult commandProp = CommandPropMatcher.MatchCompound(_.Command);
                    if (!commandProp.Success)
                        return commandProp;
                    result = result.Combine(commandProp);

                }
                return result;
            }
            /// <summary>
            /// Passes each Command alternative through lazily, and yields an empty sequence for
            /// another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicPythonElement)
                {
                    DbxMagicPythonElement _ = (DbxMagicPythonElement)compound;
                    foreach (var item1 in CommandPropMatcher.MultiMatchCompound(_.Command, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern C the output is "(DbxMagicPythonElement _: ((@`_.Command` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicPythonElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Command` :");
                        CommandPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// DbxMagicScalaElement counterpart with one Command compound.
        /// </summary>
        public class DbxMagicScalaElementMatcher : BaseTypeMatcher
        {
            IMatcher CommandPropMatcher;
            public DbxMagicScalaElementMatcher(IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// Returns Fail for a wrong type, Command's failure when it fails, and otherwise the
            /// success seed combined with Command's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicScalaElement)
                {
                    DbxMagicScalaElement _ = (DbxMagicScalaElement)compound;
                    result = new MatchResult(true);
                    IMatchResult commandProp = CommandPropMatcher.MatchCompound(_.Command);
                    if (!commandProp.Success)
                        return commandProp;
                    result = result.Combine(commandProp);

                }
                return result;
            }
            /// <summary>
            /// One yielded result per Command alternative, each built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicScalaElement)
                {
                    DbxMagicScalaElement _ = (DbxMagicScalaElement)compound;
                    foreach (var item1 in CommandPropMatcher.MultiMatchCompound(_.Command, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern C the output is "(DbxMagicScalaElement _: ((@`_.Command` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicScalaElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Command` :");
                        CommandPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// DbxMagicSqlElement counterpart. Command is a compound and uses the compound calls,
        /// unlike the atom Unit of DbxMagicSqlCommandMatcher.
        /// </summary>
        public class DbxMagicSqlElementMatcher : BaseTypeMatcher
        {
            IMatcher CommandPropMatcher;
            public DbxMagicSqlElementMatcher(IMatcher CommandPropMatcher)
            {
                this.CommandPropMatcher = CommandPropMatcher;
            }
            /// <summary>
            /// Type check, then Command with MatchCompound; the first failure is returned
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxMagicSqlElement)
                {
                    DbxMagicSqlElement _ = (DbxMagicSqlElement)compound;
                    result = new MatchResult(true);
                    IMatchResult commandProp = CommandPropMatcher.MatchCompound(_.Command);
                    if (!commandProp.Success)
                        return commandProp;
                    result = result.Combine(commandProp);

                }
                return result;
            }
            /// <summary>
            /// Lazily forwards each Command alternative, and yields nothing for a node of another
            /// type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxMagicSqlElement)
                {
                    DbxMagicSqlElement _ = (DbxMagicSqlElement)compound;
                    foreach (var item1 in CommandPropMatcher.MultiMatchCompound(_.Command, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern C the output is "(DbxMagicSqlElement _: ((@`_.Command` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxMagicSqlElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Command` :");
                        CommandPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DbxPythonImplicitImportsElement through its one Program compound.
        /// </summary>
        public class DbxPythonImplicitImportsElementMatcher : BaseTypeMatcher
        {
            IMatcher ProgramPropMatcher;
            public DbxPythonImplicitImportsElementMatcher(IMatcher ProgramPropMatcher)
            {
                this.ProgramPropMatcher = ProgramPropMatcher;
            }
            /// <summary>
            /// Fail for a wrong type; otherwise Program's failure, or the seed combined with
            /// Program's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxPythonImplicitImportsElement)
                {
                    DbxPythonImplicitImportsElement _ = (DbxPythonImplicitImportsElement)compound;
                    result = new MatchResult(true);
                    IMatchResult programProp = ProgramPropMatcher.MatchCompound(_.Program);
                    if (!programProp.Success)
                        return programProp;
                    result = result.Combine(programProp);

                }
                return result;
            }
            /// <summary>
            /// Each Program alternative, started from currBs, is yielded as it is found.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxPythonImplicitImportsElement)
                {
                    DbxPythonImplicitImportsElement _ = (DbxPythonImplicitImportsElement)compound;
                    foreach (var item1 in ProgramPropMatcher.MultiMatchCompound(_.Program, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern P the output is "(DbxPythonImplicitImportsElement _:
            /// ((@`_.Program` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxPythonImplicitImportsElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Program` :");
                        ProgramPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DbxScalaImplicitImportsElement through its one Unit compound, unlike the
        /// Python form, which uses Program.
        /// </summary>
        public class DbxScalaImplicitImportsElementMatcher : BaseTypeMatcher
        {
            IMatcher UnitPropMatcher;
            public DbxScalaImplicitImportsElementMatcher(IMatcher UnitPropMatcher)
            {
                this.UnitPropMatcher = UnitPropMatcher;
            }
            /// <summary>
            /// Fail for a wrong type; otherwise Unit's failure, or the seed combined with Unit's
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxScalaImplicitImportsElement)
                {
                    DbxScalaImplicitImportsElement _ = (DbxScalaImplicitImportsElement)compound;
                    result = new MatchResult(true);
                    IMatchResult unitProp = UnitPropMatcher.MatchCompound(_.Unit);
                    if (!unitProp.Success)
                        return unitProp;
                    result = result.Combine(unitProp);

                }
                return result;
            }
            /// <summary>
            /// Forwards Unit's alternatives lazily, each built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxScalaImplicitImportsElement)
                {
                    DbxScalaImplicitImportsElement _ = (DbxScalaImplicitImportsElement)compound;
                    foreach (var item1 in UnitPropMatcher.MultiMatchCompound(_.Unit, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern U the output is "(DbxScalaImplicitImportsElement _: ((@`_.Unit`
            /// :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxScalaImplicitImportsElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Unit` :");
                        UnitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DbxStringPythonElement through its one Program compound, the same shape as the
        /// Python implicit-imports matcher.
        /// </summary>
        public class DbxStringPythonElementMatcher : BaseTypeMatcher
        {
            IMatcher ProgramPropMatcher;
            public DbxStringPythonElementMatcher(IMatcher ProgramPropMatcher)
            {
                this.ProgramPropMatcher = ProgramPropMatcher;
            }
            /// <summary>
            /// Fail for a wrong type; otherwise Program's failure, or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxStringPythonElement)
                {
                    DbxStringPythonElement _ = (DbxStringPythonElement)compound;
                    result = new MatchResult(true);
                    IMatchResult programProp = ProgramPropMatcher.MatchCompound(_.Program);
                    if (!programProp.Success)
                        return programProp;
                    result = result.Combine(programProp);

                }
                return result;
            }
            /// <summary>
            /// Lazily yields each Program alternative, and nothing for another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxStringPythonElement)
                {
                    DbxStringPythonElement _ = (DbxStringPythonElement)compound;
                    foreach (var item1 in ProgramPropMatcher.MultiMatchCompound(_.Program, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern P the output is "(DbxStringPythonElement _: ((@`_.Program` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxStringPythonElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Program` :");
                        ProgramPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DbxStringScalaElement through its one Unit compound.
        /// </summary>
        public class DbxStringScalaElementMatcher : BaseTypeMatcher
        {
            IMatcher UnitPropMatcher;
            public DbxStringScalaElementMatcher(IMatcher UnitPropMatcher)
            {
                this.UnitPropMatcher = UnitPropMatcher;
            }
            /// <summary>
            /// Fail for a wrong type; otherwise Unit's failure, or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxStringScalaElement)
                {
                    DbxStringScalaElement _ = (DbxStringScalaElement)compound;
                    result = new MatchResult(true);
                    IMatchResult unitProp = UnitPropMatcher.MatchCompound(_.Unit);
                    if (!unitProp.Success)
                        return unitProp;
                    result = result.Combine(unitProp);

                }
                return result;
            }
            /// <summary>
            /// Lazily yields each Unit alternative, built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxStringScalaElement)
                {
                    DbxStringScalaElement _ = (DbxStringScalaElement)compound;
                    foreach (var item1 in UnitPropMatcher.MultiMatchCompound(_.Unit, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern U the output is "(DbxStringScalaElement _: ((@`_.Unit` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxStringScalaElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Unit` :");
                        UnitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DbxStringSqlElement whose Unit is an atom, pairing with the value matcher from
        /// PrepareStringSqlElementMatcher.
        /// </summary>
        public class DbxStringSqlElementMatcher : BaseTypeMatcher
        {
            IMatcher UnitPropMatcher;
            public DbxStringSqlElementMatcher(IMatcher UnitPropMatcher)
            {
                this.UnitPropMatcher = UnitPropMatcher;
            }
            /// <summary>
            /// Unit goes to MatchAtom without a cast, unlike DbxMagicSqlCommandMatcher.Match; a
            /// wrong node type still returns Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is DbxStringSqlElement)
                {
                    DbxStringSqlElement _ = (DbxStringSqlElement)compound;
                    result = new MatchResult(true);
                    IMatchResult unitProp = UnitPropMatcher.MatchAtom(_.Unit);
                    if (!unitProp.Success)
                        return unitProp;
                    result = result.Combine(unitProp);

                }
                return result;
            }
            /// <summary>
            /// Uses MultiMatchAtom because Unit is an atom; each alternative is yielded lazily from
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is DbxStringSqlElement)
                {
                    DbxStringSqlElement _ = (DbxStringSqlElement)compound;
                    foreach (var item1 in UnitPropMatcher.MultiMatchAtom(_.Unit, result, ctxt))
                    {
                        result = item1;
                        yield return result;
                    }
                }
            }
            /// <summary>
            /// For child pattern U the output is "(DbxStringSqlElement _: ((@`_.Unit` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DbxStringSqlElement _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    {
                        builder.Append("@`_.Unit` :");
                        UnitPropMatcher.GenerateMatchinePattern(builder);
                    }
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
#pragma warning restore CS8669
}

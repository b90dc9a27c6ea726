/*
 * Defines the syntax-tree node for a type-body option and the integer ids for every node kind in
 * this grammar. OrasTypeBodyOption holds a required Type keyword and an optional Body keyword. It
 * exposes them to generic traversal as two ordered slots, and it can be rebuilt by Copy, Replace
 * or its Builder, all of which route creation through OrasEmit.Instance. Its nested Serializer
 * writes the two children in slot order and reads them back in the same order, and its NodeFactory
 * makes error nodes and builders for it. OrasConstants numbers compounds, leaves and base kinds in
 * three back-to-back ranges, and OrasTaggedConstants sets bit 17 on each of those ids.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// Node with two children, Type then Body, that inherits its error and location handling from
    /// OrasShowErrorOptionArgument.
    /// </summary>
    public class OrasTypeBodyOption : OrasShowErrorOptionArgument
    {
        /// <summary>
        /// Required keyword child, read as slot 0; the validating constructors throw rather than
        /// store null here.
        /// </summary>
        public readonly OrasKeyword Type;
        /// <summary>
        /// Optional keyword child, read as slot 1; Copy(body: true) fills it with Keyword.Body and
        /// Copy(body: false) empties it.
        /// </summary>
        public readonly Option<OrasKeyword> Body;

        /// <summary>
        /// Shared factory for error nodes and builders of this node kind.
        /// </summary>
        public static Factory<OrasTypeBodyOption, OrasTypeBodyOption.Builder> Factory
        {
            // The factory is created on the first read and kept in the static field, so later
            // reads return that same instance.
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Public Constructors

        /// <summary>
        /// Name string for this node kind; it matches the name of the AstType constant.
        /// </summary>
        public const string NodeName = "TypeBodyOption";

        /// <summary>
        /// The ternary only lets MemberValidation run inside the chained call; validation either
        /// returns true, passing type through unchanged, or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasTypeBodyOption(OrasKeyword type, Option<OrasKeyword> body)
            : this(MemberValidation(type) ? type : null, body, 0) { }


        /// <summary>
        /// Throws ArgumentNullException with parameter name "Type" when type is null; Body is not
        /// checked because it is an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword type)
        {
            // The cast to object forces a reference comparison, so any == operator defined on
            // OrasKeyword is bypassed.
            var nullMemberName = (object) type == null ? "Type" : null;

            // A non-null name here means a required member was missing.
            if (nullMemberName != null)
            {
                // The builder's BuildImpl catches this exception type and rethrows it through
                // GetMissingMemberException.
                throw new ArgumentNullException(nullMemberName, "OrasTypeBodyOption must not contain null members.");
            }

            // Always true when reached, so the caller's ternary always picks type.
            return true;
        }
        /// <summary>
        /// The int parameter is never read; it only separates this overload from the validating one
        /// with the same first two parameters. Callers that pass 0, such as the serializer, skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasTypeBodyOption(OrasKeyword type, Option<OrasKeyword> body, int __filler)
        : base(0)
        {
            // Assigns fields directly with no null check; the check, when wanted, has already
            // happened in the delegating constructor.
            this.Type = type;
            this.Body = body;
        }
        /// <summary>
        /// Same validation as the location-free constructor, but it keeps source location info for
        /// the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasTypeBodyOption(OrasKeyword type, Option<OrasKeyword> body, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(type) ? type : null, body) { }

        /// <summary>
        /// The location comes first in this overload to tell it apart from the internal one. The
        /// false passed to the base is its isError argument, so the node is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasTypeBodyOption(ref LocationInfo locationInfo, OrasKeyword type, Option<OrasKeyword> body) : base(ref locationInfo, false)
        {
            // No validation here; the internal overload runs it before delegating.
            Type = type;
            Body = body;
        }

        #endregion

        #region Protected Constructors
        /// <summary>
        /// Lets a subclass choose isError; Type and Body are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasTypeBodyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error node built from raw text atoms, which NodeFactory uses for unparsed input; Type
        /// and Body are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected  internal OrasTypeBodyOption(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node that has only a location; isError is passed as true, and NodeFactory uses
        /// this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasTypeBodyOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        /// <summary>
        /// Node wrapping a single PlainAtom; the children are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasTypeBodyOption(PlainAtom node) : base(node) { }
        #endregion





        /// <summary>
        /// Kind id for this node, 84 in OrasConstants, used where the node's kind is asked for as
        /// an integer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.TypeBodyOption; }
        }
        /// <summary>
        /// Gives generic traversal the child at index, in the fixed order Type then Body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes must stay in step with SlotCount and with the order that
            // Serializer.WriteChildren writes.
            switch (index)
            {
                // Slot 0 is the required Type keyword, filled directly.
                case 0: return slot.Fill(Type);
                // Slot 1 is filled by the Option itself, which decides how an absent Body fills
                // the slot.
                case 1: return Body.Fill(ref slot);
                // Any index other than 0 or 1, including a negative one, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Two slots, matching the two cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        /// <summary>
        /// Returns a new node with the same Type. body chooses the Body: null keeps the current
        /// Body, true sets it to Keyword.Body, and false empties it. For example, Copy(false) on a
        /// node with a Body gives a node with the same Type and no Body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasTypeBodyOption Copy(bool? body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Creation goes through OrasEmit.Instance rather than a constructor, so the emitter
            // decides how the node is built.
            var copy = OrasEmit.Instance.CreateTypeBodyOption(
                type: Type,
                body: body.HasValue
                    ? body.Value ? (Option<OrasKeyword>)(OrasKeyword)Keyword.Body : (Option<OrasKeyword>)Option.Empty
                    : Body
            );

            // Records the new node as a copy of this one, using trackerTokenSource when one is
            // given.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, Type first and
        /// then Body; unlike Copy, it makes no TrackCopy call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateTypeBodyOption(
                type: ctx.Apply(Type),
                body: ctx.Apply(Body)
            );
        }

        /// <summary>
        /// Backing field for the Factory property; it stays null until the first read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276724018056983L;
        /// <summary>
        /// Supplies error nodes and builders specific to this node type to the shared factory
        /// machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasTypeBodyOption, OrasTypeBodyOption.Builder>
        {
            /// <summary>
            /// Location-only error nodes use the constructor that passes isError as true.
            /// </summary>
            protected override OrasTypeBodyOption CreateErrorNode(ref LocationInfo location)
            {
                return new OrasTypeBodyOption(ref location);
            }

            /// <summary>
            /// Error nodes from raw text keep the atoms they were built from.
            /// </summary>
            protected override OrasTypeBodyOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasTypeBodyOption(text);
            }

            /// <summary>
            /// The new builder starts from node, so an unchanged build goes through node.Copy.
            /// </summary>
            public override OrasTypeBodyOption.Builder CreateBuilder(OrasTypeBodyOption node)
            {
                return new OrasTypeBodyOption.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an ISerializerDelegate
        /// without registering it by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasTypeBodyOption>
        {
            /// <summary>
            /// Fixed key taken from uniqueKey.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order, Type then Body; CreateObject must read them in
            /// that same order.
            /// </summary>
            protected override void WriteChildren(OrasTypeBodyOption node, SerializerContext ctx)
            {
                // Type is written through the context as a general node.
                ctx.Write(node.Type);
                // Body writes itself, so an absent Body is encoded by the Option.
                node.Body.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds the node from the stream using the constructor that takes the filler int,
            /// so MemberValidation is not run.
            /// </summary>
            protected override OrasTypeBodyOption CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so Type is read before Body, matching
                // WriteChildren; the cast throws if the stored node is not an OrasKeyword.
                return new OrasTypeBodyOption((OrasKeyword)ctx.Read(), Option<OrasKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable form of the node. Only Body is editable, as a tri-state flag, and Type is kept
        /// from the origin through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasTypeBodyOption>
        {
            /// <summary>
            /// null means the Body is left as it is, true means it is set to Keyword.Body, and
            /// false means it is removed, as in Copy.
            /// </summary>
            private bool? body;

            /// <summary>
            /// With no origin, body stays null and the build takes the path without an origin.
            /// </summary>
            public Builder(OrasTypeBodyOption origin = null)
                : base(origin)
            {
                // An origin whose Body is empty leaves body null, and Copy then keeps that empty
                // Body unchanged.
                if (origin != null)
                {
                   // Inside this branch HasValue is true, so body becomes true whenever the origin
                   // has a Body.
                   if(origin.Body.HasValue)
                        body = origin.Body.HasValue;
                }
            }

            /// <summary>
            /// Same kind id as the node, 84.
            /// </summary>
            public override int TypeId
            {
                get { return OrasConstants.TypeBodyOption; }
            }

            public bool? Body
            {
                get { return body; }
                // Every assignment marks the builder modified, even when the value does not
                // change.
                set
                {
                    body = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Builds from the origin when there is one; otherwise it asks the emitter for a fresh
            /// node.
            /// </summary>
            protected override OrasTypeBodyOption BuildImpl()
            {
                // With an origin, the build is a tracked Copy: for example, an origin with a Body
                // and Body set to false gives the origin's Type with an empty Body.
                if (Origin != null)
                {
                    // CopyTrackerToken links the result back to the origin through TrackCopy.
                    return Origin.Copy(
                        body: body,
                        trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, the emitter may throw ArgumentNullException for a required
                // member that was not supplied.
                try
                {
                    #region Getting Set Values

                    // Only Body and the builder's Comments are passed here; no Type argument is
                    // given.
                    return OrasEmit.Instance.TypeBodyOption(
                        body: Body,
                        comments:Comments
                        );
                    #endregion

                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }




    /// <summary>
    /// Integer ids for every node kind, in three back-to-back ranges: compounds 0 to 84, leaves 85
    /// to 108 and base kinds 109 to 118.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OrasConstants
    {
        #region Compounds

        /// <summary>
        /// The internal consts can be used in switch case labels inside this assembly; the public
        /// static readonly copies below are read at run time by other assemblies instead of being
        /// compiled into them.
        /// </summary>
        internal const int _DeclarationItemStat = 0;
        internal const int _CreateWrappedElement = 1;
        internal const int _EmptyStat = 2;
        internal const int _StatWithTermination = 3;
        internal const int _Unit = 4;
        internal const int _WrappedBody = 5;
        internal const int _WrappedLineCompound = 6;
        internal const int _AcceptFormatOption = 7;
        internal const int _AcceptPromptClause = 8;
        internal const int _DataTypeOption = 9;
        internal const int _DefaultClause = 10;
        internal const int _HideClause = 11;
        internal const int _PromptOption = 12;
        internal const int _AttributeAliasOption = 13;
        internal const int _AttributeClearOption = 14;
        internal const int _AttributeFormatOption = 15;
        internal const int _AttributeLikeOption = 16;
        internal const int _AttributeOnOffOption = 17;
        internal const int _DuplicatesAction = 18;
        internal const int _SkipAction = 19;
        internal const int _ColumnAliasOption = 20;
        internal const int _ColumnClearOption = 21;
        internal const int _ColumnFormatOption = 22;
        internal const int _ColumnLikeOption = 23;
        internal const int _ColumnOnOffOption = 24;
        internal const int _EntmapClause = 25;
        internal const int _FoldAfterClause = 26;
        internal const int _FoldBeforeClause = 27;
        internal const int _HeadingClause = 28;
        internal const int _JustifyClause = 29;
        internal const int _NewLineClause = 30;
        internal const int _NewValueClause = 31;
        internal const int _NullClause = 32;
        internal const int _OldValueClause = 33;
        internal const int _PrintOptionClause = 34;
        internal const int _WrappedTruncatedClause = 35;
        internal const int _ComputeFunctionOption = 36;
        internal const int _ComputeLabelClause = 37;
        internal const int _ComputeOfOption = 38;
        internal const int _ComputeOnOption = 39;
        internal const int _ComputeOption = 40;
        internal const int _ComputeReportClause = 41;
        internal const int _Accept = 42;
        internal const int _AliasClause = 43;
        internal const int _Append = 44;
        internal const int _ArchiveLog = 45;
        internal const int _AssignmentStatement = 46;
        internal const int _Attribute = 47;
        internal const int _Break = 48;
        internal const int _BreakAction = 49;
        internal const int _Btitle = 50;
        internal const int _Change = 51;
        internal const int _Clear = 52;
        internal const int _ClearClause = 53;
        internal const int _Column = 54;
        internal const int _Compute = 55;
        internal const int _ContinueClause = 56;
        internal const int _Define = 57;
        internal const int _ExitClause = 58;
        internal const int _ExitClauseArgument = 59;
        internal const int _FormatClause = 60;
        internal const int _Host = 61;
        internal const int _LikeClause = 62;
        internal const int _LiteralExpr = 63;
        internal const int _OnOffClause = 64;
        internal const int _PrintSpecFormatOption = 65;
        internal const int _Prompt = 66;
        internal const int _Remark = 67;
        internal const int _Set = 68;
        internal const int _SetArgument = 69;
        internal const int _Show = 70;
        internal const int _Spool = 71;
        internal const int _Start = 72;
        internal const int _TitleOption = 73;
        internal const int _WheneverError = 74;
        internal const int _AnalyticViewOption = 75;
        internal const int _AttributeDimensionOption = 76;
        internal const int _JavaClassOption = 77;
        internal const int _PackageBodyOption = 78;
        internal const int _ShowErrorOption = 79;
        internal const int _ShowParameterOption = 80;
        internal const int _ShowRecyclebinOption = 81;
        internal const int _ShowSingleOption = 82;
        internal const int _SingleNameErrorArgument = 83;
        /// <summary>
        /// Highest compound id; LastCompoundValue must change along with it if a compound is added
        /// after it.
        /// </summary>
        internal const int _TypeBodyOption = 84;

        /// <summary>
        /// Public mirrors of the compound ids; each must reference its own underscore constant.
        /// </summary>
        public static readonly int DeclarationItemStat = _DeclarationItemStat;
        public static readonly int CreateWrappedElement = _CreateWrappedElement;
        public static readonly int EmptyStat = _EmptyStat;
        public static readonly int StatWithTermination = _StatWithTermination;
        public static readonly int Unit = _Unit;
        public static readonly int WrappedBody = _WrappedBody;
        public static readonly int WrappedLineCompound = _WrappedLineCompound;
        public static readonly int AcceptFormatOption = _AcceptFormatOption;
        public static readonly int AcceptPromptClause = _AcceptPromptClause;
        public static readonly int DataTypeOption = _DataTypeOption;
        public static readonly int DefaultClause = _DefaultClause;
        public static readonly int HideClause = _HideClause;
        public static readonly int PromptOption = _PromptOption;
        public static readonly int AttributeAliasOption = _AttributeAliasOption;
        public static readonly int AttributeClearOption = _AttributeClearOption;
        public static readonly int AttributeFormatOption = _AttributeFormatOption;
        public static readonly int AttributeLikeOption = _AttributeLikeOption;
        public static readonly int AttributeOnOffOption = _AttributeOnOffOption;
        public static readonly int DuplicatesAction = _DuplicatesAction;
        public static readonly int SkipAction = _SkipAction;
        public static readonly int ColumnAliasOption = _ColumnAliasOption;
        public static readonly int ColumnClearOption = _ColumnClearOption;
        public static readonly int ColumnFormatOption = _ColumnFormatOption;
        public static readonly int ColumnLikeOption = _ColumnLikeOption;
        public static readonly int ColumnOnOffOption = _ColumnOnOffOption;
        public static readonly int EntmapClause = _EntmapClause;
        public static readonly int FoldAfterClause = _FoldAfterClause;
        public static readonly int FoldBeforeClause = _FoldBeforeClause;
        public static readonly int HeadingClause = _HeadingClause;
        public static readonly int JustifyClause = _JustifyClause;
        public static readonly int NewLineClause = _NewLineClause;
        public static readonly int NewValueClause = _NewValueClause;
        public static readonly int NullClause = _NullClause;
        public static readonly int OldValueClause = _OldValueClause;
        public static readonly int PrintOptionClause = _PrintOptionClause;
        public static readonly int WrappedTruncatedClause = _WrappedTruncatedClause;
        public static readonly int ComputeFunctionOption = _ComputeFunctionOption;
        public static readonly int ComputeLabelClause = _ComputeLabelClause;
        public static readonly int ComputeOfOption = _ComputeOfOption;
        public static readonly int ComputeOnOption = _ComputeOnOption;
        public static readonly int ComputeOption = _ComputeOption;
        public static readonly int ComputeReportClause = _ComputeReportClause;
        public static readonly int Accept = _Accept;
        public static readonly int AliasClause = _AliasClause;
        public static readonly int Append = _Append;
        public static readonly int ArchiveLog = _ArchiveLog;
        public static readonly int AssignmentStatement = _AssignmentStatement;
        public static readonly int Attribute = _Attribute;
        public static readonly int Break = _Break;
        public static readonly int BreakAction = _BreakAction;
        public static readonly int Btitle = _Btitle;
        public static readonly int Change = _Change;
        public static readonly int Clear = _Clear;
        public static readonly int ClearClause = _ClearClause;
        public static readonly int Column = _Column;
        public static readonly int Compute = _Compute;
        public static readonly int ContinueClause = _ContinueClause;
        public static readonly int Define = _Define;
        public static readonly int ExitClause = _ExitClause;
        public static readonly int ExitClauseArgument = _ExitClauseArgument;
        public static readonly int FormatClause = _FormatClause;
        public static readonly int Host = _Host;
        public static readonly int LikeClause = _LikeClause;
        public static readonly int LiteralExpr = _LiteralExpr;
        public static readonly int OnOffClause = _OnOffClause;
        public static readonly int PrintSpecFormatOption = _PrintSpecFormatOption;
        public static readonly int Prompt = _Prompt;
        public static readonly int Remark = _Remark;
        public static readonly int Set = _Set;
        public static readonly int SetArgument = _SetArgument;
        public static readonly int Show = _Show;
        public static readonly int Spool = _Spool;
        public static readonly int Start = _Start;
        public static readonly int TitleOption = _TitleOption;
        public static readonly int WheneverError = _WheneverError;
        public static readonly int AnalyticViewOption = _AnalyticViewOption;
        public static readonly int AttributeDimensionOption = _AttributeDimensionOption;
        public static readonly int JavaClassOption = _JavaClassOption;
        public static readonly int PackageBodyOption = _PackageBodyOption;
        public static readonly int ShowErrorOption = _ShowErrorOption;
        public static readonly int ShowParameterOption = _ShowParameterOption;
        public static readonly int ShowRecyclebinOption = _ShowRecyclebinOption;
        public static readonly int ShowSingleOption = _ShowSingleOption;
        public static readonly int SingleNameErrorArgument = _SingleNameErrorArgument;
        /// <summary>
        /// Same value, 84, that OrasTypeBodyOption returns as its AstType.
        /// </summary>
        public static readonly int TypeBodyOption = _TypeBodyOption;

        /// <summary>
        /// Upper bound of the compound range: any id from 0 up to this value, 84, is a compound.
        /// </summary>
        internal const int LastCompoundValue = _TypeBodyOption;
        #endregion

        #region Leafs
        /// <summary>
        /// Leaf ids start right after the last compound; adding a compound means shifting this
        /// whole range up.
        /// </summary>
        internal const int _AcceptDataTypeOption = 85;
        internal const int _BreakKeyword = 86;
        internal const int _ClearOption = 87;
        internal const int _CommitRollbackNone = 88;
        internal const int _ErrorObject = 89;
        internal const int _ExitQuitKeyword = 90;
        internal const int _FunctionKeyword = 91;
        internal const int _Ident = 92;
        internal const int _Keyword = 93;
        internal const int _OnOffKeyword = 94;
        internal const int _ParameterKind = 95;
        internal const int _PositionKeyword = 96;
        internal const int _PrintKeyword = 97;
        internal const int _PrintSpecKeyword = 98;
        internal const int _Punctuator = 99;
        internal const int _ShowOptionKeyword = 100;
        internal const int _SpoolKeyword = 101;
        internal const int _StatementTermination = 102;
        internal const int _SuccessFailureWarning = 103;
        internal const int _TextArgument = 104;
        internal const int _WheneverErrorKind = 105;
        internal const int _WrappedLine = 106;
        internal const int _WrappedTruncatedKeyword = 107;
        /// <summary>
        /// Whitespace is the highest leaf id, which _LastLeafValue repeats.
        /// </summary>
        internal const int _Whitespace = 108;

        /// <summary>
        /// Public mirrors of the leaf ids.
        /// </summary>
        public static readonly int AcceptDataTypeOption = _AcceptDataTypeOption;
        public static readonly int BreakKeyword = _BreakKeyword;
        public static readonly int ClearOption = _ClearOption;
        public static readonly int CommitRollbackNone = _CommitRollbackNone;
        public static readonly int ErrorObject = _ErrorObject;
        public static readonly int ExitQuitKeyword = _ExitQuitKeyword;
        public static readonly int FunctionKeyword = _FunctionKeyword;
        public static readonly int Ident = _Ident;
        public static readonly int Keyword = _Keyword;
        public static readonly int OnOffKeyword = _OnOffKeyword;
        public static readonly int ParameterKind = _ParameterKind;
        public static readonly int PositionKeyword = _PositionKeyword;
        public static readonly int PrintKeyword = _PrintKeyword;
        public static readonly int PrintSpecKeyword = _PrintSpecKeyword;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int ShowOptionKeyword = _ShowOptionKeyword;
        public static readonly int SpoolKeyword = _SpoolKeyword;
        public static readonly int StatementTermination = _StatementTermination;
        public static readonly int SuccessFailureWarning = _SuccessFailureWarning;
        public static readonly int TextArgument = _TextArgument;
        public static readonly int WheneverErrorKind = _WheneverErrorKind;
        public static readonly int WrappedLine = _WrappedLine;
        public static readonly int WrappedTruncatedKeyword = _WrappedTruncatedKeyword;
        public static readonly int Whitespace = _Whitespace;

        
        /// <summary>
        /// Upper bound of the leaf range: ids from 85 to this value, 108, are leaves.
        /// </summary>
        internal const int _LastLeafValue = _Whitespace;
        #endregion

        #region Bases

        /// <summary>
        /// Base kinds start right after the last leaf.
        /// </summary>
        internal const int _Atom = 109;
        internal const int _Compound = 110;
        internal const int _Stat = 111;
        internal const int _AcceptOption = 112;
        internal const int _AttributeOption = 113;
        internal const int _BreakReportElementAction = 114;
        internal const int _ColumnOption = 115;
        internal const int _ScriptTopLevelCommand = 116;
        internal const int _ShowOption = 117;
        /// <summary>
        /// Highest id of all, 118, which _LastValue repeats.
        /// </summary>
        internal const int _ShowErrorOptionArgument = 118;

        /// <summary>
        /// Public mirrors of the base-kind ids.
        /// </summary>
        public static readonly int Atom = _Atom;
        public static readonly int Compound = _Compound;
        public static readonly int Stat = _Stat;
        public static readonly int AcceptOption = _AcceptOption;
        public static readonly int AttributeOption = _AttributeOption;
        public static readonly int BreakReportElementAction = _BreakReportElementAction;
        public static readonly int ColumnOption = _ColumnOption;
        public static readonly int ScriptTopLevelCommand = _ScriptTopLevelCommand;
        public static readonly int ShowOption = _ShowOption;
        public static readonly int ShowErrorOptionArgument = _ShowErrorOptionArgument;

        #endregion

        #region Out Of Bounds



        /// <summary>
        /// Largest id in the whole table, 118; any id above it is outside every range.
        /// </summary>
        internal const int _LastValue = _ShowErrorOptionArgument;
        #endregion
    }
    /// <summary>
    /// The same ids as OrasConstants with bit 17 set, so each tagged value is 131072 plus the plain
    /// id.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OrasTaggedConstants
    {
        /// <summary>
        /// 1 &lt;&lt; 17 is 131072. Every plain id is at most 118, below 2^17, so the OR never
        /// collides with id bits, and clearing this bit gives the plain id back.
        /// </summary>
        private const int ExtentMask = (1 << 17);

        #region Compounds

        /// <summary>
        /// Example: DeclarationItemStat is 0, so its tagged value is 131072.
        /// </summary>
        public static readonly int DeclarationItemStat = ExtentMask | OrasConstants.DeclarationItemStat;
        public static readonly int CreateWrappedElement = ExtentMask | OrasConstants.CreateWrappedElement;
        public static readonly int EmptyStat = ExtentMask | OrasConstants.EmptyStat;
        public static readonly int StatWithTermination = ExtentMask | OrasConstants.StatWithTermination;
        public static readonly int Unit = ExtentMask | OrasConstants.Unit;
        public static readonly int WrappedBody = ExtentMask | OrasConstants.WrappedBody;
        public static readonly int WrappedLineCompound = ExtentMask | OrasConstants.WrappedLineCompound;
        public static readonly int AcceptFormatOption = ExtentMask | OrasConstants.AcceptFormatOption;
        public static readonly int AcceptPromptClause = ExtentMask | OrasConstants.AcceptPromptClause;
        public static readonly int DataTypeOption = ExtentMask | OrasConstants.DataTypeOption;
        public static readonly int DefaultClause = ExtentMask | OrasConstants.DefaultClause;
        public static readonly int HideClause = ExtentMask | OrasConstants.HideClause;
        public static readonly int PromptOption = ExtentMask | OrasConstants.PromptOption;
        public static readonly int AttributeAliasOption = ExtentMask | OrasConstants.AttributeAliasOption;
        public static readonly int AttributeClearOption = ExtentMask | OrasConstants.AttributeClearOption;
        public static readonly int AttributeFormatOption = ExtentMask | OrasConstants.AttributeFormatOption;
        public static readonly int AttributeLikeOption = ExtentMask | OrasConstants.AttributeLikeOption;
        public static readonly int AttributeOnOffOption = ExtentMask | OrasConstants.AttributeOnOffOption;
        public static readonly int DuplicatesAction = ExtentMask | OrasConstants.DuplicatesAction;
        public static readonly int SkipAction = ExtentMask | OrasConstants.SkipAction;
        public static readonly int ColumnAliasOption = ExtentMask | OrasConstants.ColumnAliasOption;
        public static readonly int ColumnClearOption = ExtentMask | OrasConstants.ColumnClearOption;
        public static readonly int ColumnFormatOption = ExtentMask | OrasConstants.ColumnFormatOption;
        public static readonly int ColumnLikeOption = ExtentMask | OrasConstants.ColumnLikeOption;
        public static readonly int ColumnOnOffOption = ExtentMask | OrasConstants.ColumnOnOffOption;
        public static readonly int EntmapClause = ExtentMask | OrasConstants.EntmapClause;
        public static readonly int FoldAfterClause = ExtentMask | OrasConstants.FoldAfterClause;
        public static readonly int FoldBeforeClause = ExtentMask | OrasConstants.FoldBeforeClause;
        public static readonly int HeadingClause = ExtentMask | OrasConstants.HeadingClause;
        public static readonly int JustifyClause = ExtentMask | OrasConstants.JustifyClause;
        public static readonly int NewLineClause = ExtentMask | OrasConstants.NewLineClause;
        public static readonly int NewValueClause = ExtentMask | OrasConstants.NewValueClause;
        public static readonly int NullClause = ExtentMask | OrasConstants.NullClause;
        public static readonly int OldValueClause = ExtentMask | OrasConstants.OldValueClause;
        public static readonly int PrintOptionClause = ExtentMask | OrasConstants.PrintOptionClause;
        public static readonly int WrappedTruncatedClause = ExtentMask | OrasConstants.WrappedTruncatedClause;
        public static readonly int ComputeFunctionOption = ExtentMask | OrasConstants.ComputeFunctionOption;
        public static readonly int ComputeLabelClause = ExtentMask | OrasConstants.ComputeLabelClause;
        public static readonly int ComputeOfOption = ExtentMask | OrasConstants.ComputeOfOption;
        public static readonly int ComputeOnOption = ExtentMask | OrasConstants.ComputeOnOption;
        public static readonly int ComputeOption = ExtentMask | OrasConstants.ComputeOption;
        public static readonly int ComputeReportClause = ExtentMask | OrasConstants.ComputeReportClause;
        public static readonly int Accept = ExtentMask | OrasConstants.Accept;
        public static readonly int AliasClause = ExtentMask | OrasConstants.AliasClause;
        public static readonly int Append = ExtentMask | OrasConstants.Append;
        public static readonly int ArchiveLog = ExtentMask | OrasConstants.ArchiveLog;
        public static readonly int AssignmentStatement = ExtentMask | OrasConstants.AssignmentStatement;
        public static readonly int Attribute = ExtentMask | OrasConstants.Attribute;
        public static readonly int Break = ExtentMask | OrasConstants.Break;
        public static readonly int BreakAction = ExtentMask | OrasConstants.BreakAction;
        public static readonly int Btitle = ExtentMask | OrasConstants.Btitle;
        public static readonly int Change = ExtentMask | OrasConstants.Change;
        public static readonly int Clear = ExtentMask | OrasConstants.Clear;
        public static readonly int ClearClause = ExtentMask | OrasConstants.ClearClause;
        public static readonly int Column = ExtentMask | OrasConstants.Column;
        public static readonly int Compute = ExtentMask | OrasConstants.Compute;
        public static readonly int ContinueClause = ExtentMask | OrasConstants.ContinueClause;
        public static readonly int Define = ExtentMask | OrasConstants.Define;
        public static readonly int ExitClause = ExtentMask | OrasConstants.ExitClause;
        public static readonly int ExitClauseArgument = ExtentMask | OrasConstants.ExitClauseArgument;
        public static readonly int FormatClause = ExtentMask | OrasConstants.FormatClause;
        public static readonly int Host = ExtentMask | OrasConstants.Host;
        public static readonly int LikeClause = ExtentMask | OrasConstants.LikeClause;
        public static readonly int LiteralExpr = ExtentMask | OrasConstants.LiteralExpr;
        public static readonly int OnOffClause = ExtentMask | OrasConstants.OnOffClause;
        public static readonly int PrintSpecFormatOption = ExtentMask | OrasConstants.PrintSpecFormatOption;
        public static readonly int Prompt = ExtentMask | OrasConstants.Prompt;
        public static readonly int Remark = ExtentMask | OrasConstants.Remark;
        public static readonly int Set = ExtentMask | OrasConstants.Set;
        public static readonly int SetArgument = ExtentMask | OrasConstants.SetArgument;
        public static readonly int Show = ExtentMask | OrasConstants.Show;
        public static readonly int Spool = ExtentMask | OrasConstants.Spool;
        public static readonly int Start = ExtentMask | OrasConstants.Start;
        public static readonly int TitleOption = ExtentMask | OrasConstants.TitleOption;
        public static readonly int WheneverError = ExtentMask | OrasConstants.WheneverError;
        public static readonly int AnalyticViewOption = ExtentMask | OrasConstants.AnalyticViewOption;
        public static readonly int AttributeDimensionOption = ExtentMask | OrasConstants.AttributeDimensionOption;
        public static readonly int JavaClassOption = ExtentMask | OrasConstants.JavaClassOption;
        public static readonly int PackageBodyOption = ExtentMask | OrasConstants.PackageBodyOption;
        public static readonly int ShowErrorOption = ExtentMask | OrasConstants.ShowErrorOption;
        public static readonly int ShowParameterOption = ExtentMask | OrasConstants.ShowParameterOption;
        public static readonly int ShowRecyclebinOption = ExtentMask | OrasConstants.ShowRecyclebinOption;
        public static readonly int ShowSingleOption = ExtentMask | OrasConstants.ShowSingleOption;
        public static readonly int SingleNameErrorArgument = ExtentMask | OrasConstants.SingleNameErrorArgument;
        /// <summary>
        /// TypeBodyOption is 84, so its tagged value is 131072 | 84 = 131156.
        /// </summary>
        public static readonly int TypeBodyOption = ExtentMask | OrasConstants.TypeBodyOption;
        #endregion

        #region Leafs
        /// <summary>
        /// Leaves are tagged the same way; AcceptDataTypeOption is 85, which gives 131157.
        /// </summary>
        public static readonly int AcceptDataTypeOption = ExtentMask | OrasConstants.AcceptDataTypeOption;
        public static readonly int BreakKeyword = ExtentMask | OrasConstants.BreakKeyword;
        public static readonly int ClearOption = ExtentMask | OrasConstants.ClearOption;
        public static readonly int CommitRollbackNone = ExtentMask | OrasConstants.CommitRollbackNone;
        public static readonly int ErrorObject = ExtentMask | OrasConstants.ErrorObject;
        public static readonly int ExitQuitKeyword = ExtentMask | OrasConstants.ExitQuitKeyword;
        public static readonly int FunctionKeyword = ExtentMask | OrasConstants.FunctionKeyword;
        public static readonly int Ident = ExtentMask | OrasConstants.Ident;
        public static readonly int Keyword = ExtentMask | OrasConstants.Keyword;
        public static readonly int OnOffKeyword = ExtentMask | OrasConstants.OnOffKeyword;
        public static readonly int ParameterKind = ExtentMask | OrasConstants.ParameterKind;
        public static readonly int PositionKeyword = ExtentMask | OrasConstants.PositionKeyword;
        public static readonly int PrintKeyword = ExtentMask | OrasConstants.PrintKeyword;
        public static readonly int PrintSpecKeyword = ExtentMask | OrasConstants.PrintSpecKeyword;
        public static readonly int Punctuator = ExtentMask | OrasConstants.Punctuator;
        public static readonly int ShowOptionKeyword = ExtentMask | OrasConstants.ShowOptionKeyword;
        public static readonly int SpoolKeyword = ExtentMask | OrasConstants.SpoolKeyword;
        public static readonly int StatementTermination = ExtentMask | OrasConstants.StatementTermination;
        public static readonly int SuccessFailureWarning = ExtentMask | OrasConstants.SuccessFailureWarning;
        public static readonly int TextArgument = ExtentMask | OrasConstants.TextArgument;
        public static readonly int WheneverErrorKind = ExtentMask | OrasConstants.WheneverErrorKind;
        public static readonly int WrappedLine = ExtentMask | OrasConstants.WrappedLine;
        public static readonly int WrappedTruncatedKeyword = ExtentMask | OrasConstants.WrappedTruncatedKeyword;
        /// <summary>
        /// Whitespace is 108, which gives 131180.
        /// </summary>
        public static readonly int Whitespace = ExtentMask | OrasConstants.Whitespace;

        #endregion

        #region Bases

        /// <summary>
        /// Base kinds are tagged too; Atom is 109, which gives 131181.
        /// </summary>
        public static readonly int Atom = ExtentMask | OrasConstants.Atom;
        public static readonly int Compound = ExtentMask | OrasConstants.Compound;
        public static readonly int Stat = ExtentMask | OrasConstants.Stat;
        public static readonly int AcceptOption = ExtentMask | OrasConstants.AcceptOption;
        public static readonly int AttributeOption = ExtentMask | OrasConstants.AttributeOption;
        public static readonly int BreakReportElementAction = ExtentMask | OrasConstants.BreakReportElementAction;
        public static readonly int ColumnOption = ExtentMask | OrasConstants.ColumnOption;
        public static readonly int ScriptTopLevelCommand = ExtentMask | OrasConstants.ScriptTopLevelCommand;
        public static readonly int ShowOption = ExtentMask | OrasConstants.ShowOption;
        /// <summary>
        /// ShowErrorOptionArgument is 118, which gives 131190, the largest tagged value.
        /// </summary>
        public static readonly int ShowErrorOptionArgument = ExtentMask | OrasConstants.ShowErrorOptionArgument;

        #endregion
    }
}

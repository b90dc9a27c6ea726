/*
 * Models a SQL*Plus SPOOL command as an immutable AST node with a required SPOOL keyword, an
 * optional file name and an optional spool keyword. It includes generated code for validation,
 * slot traversal, copying, replacement, serialization and builder-based editing. Only the keyword
 * is null-checked; both optionals may be absent. Children are exposed and serialized in the same
 * order: keyword, file name, option. The Builder edits the file name and option but not the
 * keyword, and builds either a copy of its origin or a new node through OrasEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    //*** Grammar:

    //spool
    //	: 'SPOOL' fileName? (CREATE | REPLACE CONDITIONAL? | APPEND)?
    //	;

    [Category("SQL*Plus", true, false)]
    [GrammarElement("SPOOL", true, false)]
    public class OrasSpool : OrasScriptTopLevelCommand
    {
        public readonly OrasKeyword Spool;
        /// <summary>
        /// May be absent; MemberValidation does not inspect it.
        /// </summary>
        public readonly Option<OrasLiteralExpr> FileName;
        public readonly Option<OrasSpoolKeyword> SpoolOption;

        /// <summary>
        /// Always reports ElementKind.Spool, whatever the file name or option.
        /// </summary>
        public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return Miberia.AnsiSql.AST.ElementKind.Spool;
        }

        public const string NodeName = "Spool";

        //**** generated code ****//

        #region OrasSpool generated code

        private static NodeFactory factory;
        private const long uniqueKey = 639276724018036617L;
        /// <summary>
        /// MemberValidation runs in the this(...) arguments, so a null keyword throws before the
        /// base constructor runs. The ternary always picks spool, because validation either returns
        /// true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasSpool(
            	OrasKeyword spool,
            	Option<OrasLiteralExpr> fileName,
            	Option<OrasSpoolKeyword> spoolOption
            )
            : this(MemberValidation(spool) ? spool : null, fileName, spoolOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OrasKeyword spool)
        {
            // Reports NodeName, which is "Spool", as the parameter name.
            if (spool == null) throw new ArgumentNullException(NodeName, "OrasSpool must not contain null members.");
            return true;
        }        [ExcludeFromCodeCoverage]
        protected OrasSpool(
            	OrasKeyword spool,
            	Option<OrasLiteralExpr> fileName,
            	Option<OrasSpoolKeyword> spoolOption, int __filler) : base(0)
        {

            // Stores members without checks; the serializer calls this overload directly.
            Spool = spool;
            FileName = fileName;
            SpoolOption = spoolOption;
        }

        [ExcludeFromCodeCoverage]
        internal OrasSpool(
            	OrasKeyword spool,
            	Option<OrasLiteralExpr> fileName,
            	Option<OrasSpoolKeyword> spoolOption, ref LocationInfo locationInfo)
            : this(ref locationInfo,
                MemberValidation(spool) ? spool : null,
                fileName,
                spoolOption
            )
        {
        }

        /// <summary>
        /// Passing isError false marks a well-formed node at locationInfo. The error constructors
        /// below pass true and assign no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasSpool(ref LocationInfo locationInfo,
            	OrasKeyword spool,
            	Option<OrasLiteralExpr> fileName,
            	Option<OrasSpoolKeyword> spoolOption)
        : base(ref locationInfo, false)
        {

            Spool = spool;
            FileName = fileName;
            SpoolOption = spoolOption;
        }

        [ExcludeFromCodeCoverage]
        protected OrasSpool(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OrasSpool(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OrasSpool(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OrasSpool(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.Spool;

        /// <summary>
        /// Slots 0, 1 and 2 are the keyword, file name and option; any other index throws.
        /// SlotCount must stay at 3 in step with this switch, and the two optionals fill their slot
        /// through their Option's Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Spool);
                case 1: return FileName.Fill(ref slot);
                case 2: return SpoolOption.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gets the node factory for OrasSpool
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<OrasSpool, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument (the default) keeps this node's value, while any supplied optional
        /// replaces it, even an empty one. For example, Copy(fileName: Option.New(x)) changes only
        /// the file name. The Spool keyword always carries over, and TrackCopy registers the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasSpool Copy(
            	Option<OrasLiteralExpr>? fileName = default(Option<OrasLiteralExpr>?),
            	Option<OrasSpoolKeyword>? spoolOption = default(Option<OrasSpoolKeyword>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var res = OrasEmit.Instance.CreateSpool(
                                Spool,
                                                    fileName ?? FileName,
                                                    spoolOption ?? SpoolOption
                              );
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is mapped by ctx.Apply before a new node is created from the results.
            return OrasEmit.Instance.CreateSpool(ctx.Apply(Spool), ctx.Apply(FileName), ctx.Apply(SpoolOption));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OrasSpool, Builder>
        {
            protected override OrasSpool CreateErrorNode(ref LocationInfo location)
            {
                return new OrasSpool(ref location);
            }

            protected override OrasSpool CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasSpool(text);
            }

            public override Builder CreateBuilder(OrasSpool node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OrasSpool>
        {
            /// <summary>
            /// The serializer reports this constant as its key for the Spool node type.
            /// </summary>
            public override long Key => OrasSpool.uniqueKey;

            /// <summary>
            /// Writes in the same order CreateObject reads: keyword, file name, option.
            /// </summary>
            protected override void WriteChildren(OrasSpool node, SerializerContext ctx)
            {
                ctx.Write(node.Spool);
                node.FileName.Serialize(ctx);
                node.SpoolOption.Serialize(ctx);
            }

            /// <summary>
            /// Uses the __filler overload, so deserialized children skip MemberValidation.
            /// </summary>
            protected override OrasSpool CreateObject(SerializerContext ctx)
            {
                return new OrasSpool(
                                                    (OrasKeyword)ctx.Read(),
                                                                        Option<OrasLiteralExpr>.Read(ctx),
                                                                        Option<OrasSpoolKeyword>.Read(ctx),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasSpool>
        {
            /// <summary>
            /// A Member wrapper, so the file name can be set either directly or through a nested
            /// builder.
            /// </summary>
            Member<OrasLiteralExpr> fileName;
            OrasSpoolKeyword spoolOption;

            public Builder(OrasSpool origin = default(OrasSpool)) : base(origin)
            {
                // Copies in only the optionals that are present, so absent ones leave the fields
                // at their defaults.
                if (origin != null)
                {
                    if (origin.FileName.HasValue) fileName.Value = origin.FileName.Value;
                    if (origin.SpoolOption.HasValue) spoolOption = origin.SpoolOption.Value;
                }
            }

            public override int TypeId => OrasConstants.Spool;

            public OrasLiteralExpr FileName
            {
                get { return fileName.Value; }
                // Unlike the Spool keyword, a null file name is accepted here without a check.
                set { fileName.SetValue(value, this); }
            }

            /// <summary>
            /// Obtains a builder for the file name from factory through GetBuilder, which receives
            /// the fileName member by reference.
            /// </summary>
            public TBuilder GetFileNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref fileName);
            }

            public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : OrasLiteralExpr
            {
                fileName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the fileName member by reference, so the slot can be read or
            /// replaced in place.
            /// </summary>
            public MemberProxy<OrasLiteralExpr> GetFileNameSlot()
            {
                return CreateMemberProxy(this, _ => ref _.fileName);
            }

            public OrasSpoolKeyword SpoolOption
            {
                get { return spoolOption; }
                set
                {
                    // SetModified is called after the assignment, just as the Options setters do
                    // for their member.
                    spoolOption = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the file name is wrapped with Option.New, so Copy always receives a
            /// non-null optional and uses it instead of the origin's value; the Spool keyword comes
            /// from the origin. Without an origin, OrasEmit builds a new node from the file name,
            /// option and builder comments. An ArgumentNullException there is rethrown as the
            /// exception GetMissingMemberException produces.
            /// </summary>
            protected override OrasSpool BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(Option.New(fileName.GetValue()), spoolOption, CopyTrackerToken);

                try
                {
                    return OrasEmit.Instance.Spool(
                        fileName.GetValue(), spoolOption, Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

    }
}

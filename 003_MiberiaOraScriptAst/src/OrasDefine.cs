/*
 * Models a DEFINE command as a syntax tree node whose keyword and assignment statement are both
 * required. MemberValidation checks the keyword first and then the statement. It throws
 * ArgumentNullException naming the first null member, so when both are null the name reported is
 * "Define". GetSlot exposes the keyword at index 0 and the statement at index 1 as a compound
 * child. Serializer writes them in that order and reads them back through the non-validating
 * constructor. The Builder tracks only the statement; its setter rejects null, and BuildImpl
 * copies an origin or creates a node through OrasEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Script.Ast
{
    [Category("SQL*Plus", true, false)]
    [GrammarElement("DEFINE", true, false)]
    public class OrasDefine: OrasScriptTopLevelCommand
    {
        /// <summary>
        /// Required keyword token.
        /// </summary>
        public readonly OrasKeyword Define;
        /// <summary>
        /// Required; the spelling "Satement" is used consistently as the member name, so renaming
        /// it touches the builder, the serializer and the exception text.
        /// </summary>
        public readonly OrasAssignmentStatement Satement;
        public const string NodeName = "Define";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data as this node type.
        /// </summary>
        private const long uniqueKey = 639276724018016933L;

        public override ElementKind GetElementKind()
        {
            return ElementKind.Define;
        }

        /// <summary>
        /// MemberValidation returns true or throws, so define passes through unchanged once both
        /// members are checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasDefine(OrasKeyword define, OrasAssignmentStatement satement)
            : this(MemberValidation(define, satement) ? define : null, satement, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword define, OrasAssignmentStatement satement)
        {
            // Example: define null and satement null gives "Define"; define set and satement null
            // gives "Satement"; both set gives null and no throw.
            string missing = define == null ? "Define" : satement == null ? "Satement" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OrasDefine must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this overload from the validating one; no null check happens
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasDefine(OrasKeyword define, OrasAssignmentStatement satement, int __filler)
            : base(0)
        {
            Define = define;
            Satement = satement;
        }

        [ExcludeFromCodeCoverage]
        internal OrasDefine(OrasKeyword define, OrasAssignmentStatement satement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(define, satement) ? define : null, satement)
        {
        }

        /// <summary>
        /// Location-aware storage constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasDefine(ref LocationInfo locationInfo, OrasKeyword define, OrasAssignmentStatement satement)
            : base(ref locationInfo, false)
        {
            Define = define;
            Satement = satement;
        }

        [ExcludeFromCodeCoverage]
        protected OrasDefine(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error node used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasDefine(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location error node with isError true, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasDefine(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasDefine(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.Define; }
        }

        /// <summary>
        /// Index 0 fills the slot as an atom; index 1 fills it as a compound child; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Define);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Satement);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the two indices GetSlot handles.
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OrasDefine, Builder> Factory
        {
            // Created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OrasDefine Copy(OrasAssignmentStatement satement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Because of ??, passing null keeps the current statement, so Copy cannot remove it;
            // the keyword is always reused.
            OrasDefine copy = OrasEmit.Instance.CreateDefine(Define, satement ?? Satement);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply before the node is rebuilt.
            return OrasEmit.Instance.CreateDefine(ctx.Apply<OrasKeyword>(Define), ctx.Apply<OrasAssignmentStatement>(Satement));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasDefine, Builder>
        {
            protected override OrasDefine CreateErrorNode(ref LocationInfo location)
            {
                return new OrasDefine(ref location);
            }

            protected override OrasDefine CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasDefine(text);
            }

            public override Builder CreateBuilder(OrasDefine node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasDefine>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OrasDefine node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write<OrasKeyword>(node.Define);
                ctx.Write<OrasAssignmentStatement>(node.Satement);
            }

            protected override OrasDefine CreateObject(SerializerContext ctx)
            {
                // Casts each read value and uses the filler constructor, so no null check runs on
                // deserialization.
                return new OrasDefine((OrasKeyword)ctx.Read(), (OrasAssignmentStatement)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasDefine>
        {
            /// <summary>
            /// Only the statement is a builder member; the keyword comes from the origin on copy
            /// and is not passed on a fresh build.
            /// </summary>
            private BaseBuilder.Member<OrasAssignmentStatement> satement;

            public Builder(OrasDefine origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copied without a HasValue check, since an origin node always carries a
                    // statement.
                    satement.Value = origin.Satement;
                }
            }

            public override int TypeId
            {
                get { return OrasConstants.Define; }
            }

            public OrasAssignmentStatement Satement
            {
                get { return satement.Value; }
                // Rejects null with ArgumentNullException, keeping the builder consistent with the
                // node's required-member rule.
                set { satement.SetValue(value ?? throw new ArgumentNullException("value", "Satement value can't be null."), this); }
            }

            public TBuilder GetSatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasAssignmentStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns the child builder for the statement, created through the factory and
                // held in the satement member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasAssignmentStatement, TNode, TBuilder>(factory, ref satement);
            }

            public OrasAssignmentStatement.Builder GetSatementBuilder()
            {
                return GetSatementBuilder<OrasAssignmentStatement, OrasAssignmentStatement.Builder>(OrasAssignmentStatement.Factory);
            }

            public void SetSatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasAssignmentStatement
            {
                satement.SetBuilder((IAstBuilder<OrasAssignmentStatement>)builder, this);
            }

            public MemberProxy<OrasAssignmentStatement> GetSatementSlot()
            {
                // The proxy reaches satement by reference, so edits through it change this
                // builder.
                return BaseBuilder.CreateMemberProxy<Builder, OrasAssignmentStatement>(this, builder => ref builder.satement);
            }

            protected override OrasDefine BuildImpl()
            {
                if (Origin != null)
                {
                    // If GetValue yields null, Copy falls back to the origin's statement through
                    // its ?? operator.
                    return Origin.Copy(satement.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // A fresh build passes the statement and Comments to OrasEmit.Define.
                    return OrasEmit.Instance.Define(satement.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Rewrites a null-argument failure as the base class's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}

/*
 * Represents a T-SQL user-defined data type reference as a syntax-tree node with a single child,
 * the type name, layered on the ANSI SQL user-defined type. Nodes come from validating
 * constructors, from the shared NodeFactory (error nodes and builders), from the Serializer, or
 * from the Builder, which either copies an origin node or emits a new one through TSqlEmit. Copy
 * and Replace both produce new nodes through TSqlEmit rather than changing this one. The slot
 * accessors expose the type name as slot 0, the only slot.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.Assessment.AssessmentMode.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    [CategoryAttribute("Data Type", true, false)] 
    public class TSqlUserDefinedType : AnsiSql.AST.SqlUserDefinedType, ITSqlAst, IDynamicGrammarElement
    {

#region Constants

        public const string NodeName = "UserDefinedType";

        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tell this node's serializer apart from the other
        /// registered serializer delegates, so it must stay unique and unchanged.
        /// </summary>
        private const long uniqueKey = 639276723842642612L;

#endregion
        
        /// <summary>
        /// Yields exactly one element, the empty string, in place of whatever names the base type
        /// would report.
        /// </summary>
        public override IEnumerable<string> Names 
        { 
            get {
                yield return string.Empty;
            } 
        }

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return base.GetGrammarElement(elementsContext);
        }

#region Constructors

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null name throws before any
        /// base constructor runs; the trailing 0 only selects the filler overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUserDefinedType(SqlName typeName)
            : this(MemberValidation(typeName) ? typeName : null, 0)
        {}

        /// <summary>
        /// Never returns false: it either returns true or throws ArgumentNullException whose
        /// parameter name is "TypeName", so the callers' ternaries always pass the original
        /// argument through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName typeName)
        {
            string nullArgument =
                                    typeName == null ? "TypeName" : null;

            if (nullArgument != null)
            {
                throw new ArgumentNullException(nullArgument, "TSqlUserDefinedType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler value is ignored; it only gives this unvalidated path a signature distinct
        /// from the validating internal constructor, and the Serializer uses it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUserDefinedType(SqlName typeName, int __filler)
            :
                base(typeName, 0)
        {
            // Reads the shared InitToken and discards it; the same statement appears in every
            // constructor of this type.
            _ = InitToken;
        }

        /// <summary>
        /// Same validate-then-delegate pattern as the one-argument constructor, but the source
        /// location is passed by reference on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUserDefinedType(
            SqlName typeName,
            ref LocationInfo locationInfo)
            :
                this(
                ref locationInfo,
                MemberValidation(typeName) ? typeName : null)
        {}

        [ExcludeFromCodeCoverage]
        protected TSqlUserDefinedType(
            ref LocationInfo locationInfo,
            SqlName typeName)
            :
                base(ref locationInfo, typeName)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUserDefinedType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlUserDefinedType( Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag, so nodes made here are error nodes; NodeFactory
        /// uses this overload for location-based error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUserDefinedType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUserDefinedType(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }



#endregion

#region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.UserDefinedType;
            }
        }


        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; any other index throws ArgumentException
        /// instead of returning an empty slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(TypeName);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

#endregion

#region Factory

        /// <summary>
        /// Created on first access and cached in the static field, so later calls return the same
        /// factory instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUserDefinedType, TSqlUserDefinedType.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

#endregion
        
#region Copy

        /// <summary>
        /// A null typeName keeps the current name, so Copy() with no arguments yields an equivalent
        /// node; TrackCopy then records the copy against the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUserDefinedType Copy(
            SqlName typeName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateUserDefinedType(
                typeName ?? TypeName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

#endregion

#region Replace

        /// <summary>
        /// Builds a fresh node from the replacer's result for the single child; this node itself is
        /// left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateUserDefinedType(
                ctx.Apply(TypeName));
        }

#endregion

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }


#region Factory Classes

#region NodeFactory

        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Zenletia.Common.AST.Factory<TSqlUserDefinedType, TSqlUserDefinedType.Builder>
        {
            protected override TSqlUserDefinedType CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUserDefinedType(
                    ref location);
            }

            protected override TSqlUserDefinedType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUserDefinedType(
                    text);
            }

            public override TSqlUserDefinedType.Builder CreateBuilder(TSqlUserDefinedType node)
            {
                return new Builder(node);
            }
        }

#endregion

  
#region Serializer

        /// <summary>
        /// Exported through MEF as a serializer delegate; WriteChildren and CreateObject must
        /// handle the same children in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<TSqlUserDefinedType>
        {
            public override long Key
            {
                get { return uniqueKey ; }
            }

            protected override void WriteChildren(TSqlUserDefinedType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.TypeName);
            }

            /// <summary>
            /// Reads back the one child that WriteChildren wrote and hands it to the filler
            /// constructor.
            /// </summary>
            protected override TSqlUserDefinedType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)

            {
                return new TSqlUserDefinedType(
                    (SqlName) ctx.Read(),
                    0);
            }
        }

#endregion

#region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlUserDefinedType>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> typeName;

            /// <summary>
            /// With an origin, the member starts out holding the origin's type name, so an
            /// unchanged builder rebuilds an equivalent node.
            /// </summary>
            public Builder(TSqlUserDefinedType origin = null) : base(origin)
            {
                if (origin != null)
                {
                    typeName.Value = origin.TypeName;
                }
            }
            public override int TypeId
            {
                get {  return TSqlConstants.UserDefinedType; }
            }

            public SqlName TypeName
            {
                get { return typeName.Value; }
                // Null is rejected right away, so a missing name can only surface later if the
                // value was never set.
                set
                {
                    typeName.SetValue(
                        value ?? throw new ArgumentNullException("value", "TypeName value can't be null."),
                        this);
                }
            }
       
            public TBuilder GetTypeNameBuilder<TNode, TBuilder>(
                Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder,
                                 Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref typeName);
            }

            public void SetTypeNameBuilder<TNode>(
                Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                typeName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own member storage and not a copy of it.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlName> GetTypeNameSlot()
            {
                return CreateMemberProxy(
                    this,
                    builder => ref builder.typeName);
            }

            /// <summary>
            /// With an origin, the result is a copy whose name comes from the builder's current
            /// member value; otherwise a new node is emitted, and a null name surfaces as
            /// ArgumentNullException, which is converted into the builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlUserDefinedType BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(typeName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.UserDefinedType(typeName.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

#endregion

#endregion

    }
}

/*
 * Models a grant privilege written as the keywords SELECT ANY MINING MODEL, as a syntax-tree node
 * with four keyword children held in a fixed order. The validating constructors reject null
 * children through MemberValidation before any field is set. GetSlot, Replace, Copy and the
 * Serializer all walk the children in that same Select, Any, Mining, Model order, so the order
 * must change in all of them together. NodeFactory makes error nodes from a location or from raw
 * text. Builder either copies an existing node or asks the shared emitter for a new one.
 */
#pragma warning disable 1591
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
    using SnowFlake.Common.Script.Ast;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Grammar fragment:<br/><c>
    ///  &lt;OraSelectMiningModelGrant&gt; ::= &lt;Select&gt; &lt;_Any&gt; &lt;_Mining&gt; &lt;_Model&gt;  <br/></c>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class OraSelectMiningModelGrant :
        OraCompound,
        ISqlGrant
    {                
        /// <summary>
        /// Slot 0. The four readonly fields are set only by the non-error constructors, so they
        /// stay null on error nodes.
        /// </summary>
        public readonly SqlKeyword Select;

        public readonly SqlKeyword Any;

        public readonly OraKeyword Mining;

        public readonly OraKeyword Model;

        /// <summary>
        /// A constructor initializer cannot hold statements, so MemberValidation runs inside the
        /// conditional. It either throws or returns true, so select is always passed through
        /// unchanged. The trailing 0 selects the filler overload.
        /// </summary>
        internal OraSelectMiningModelGrant(SqlKeyword select, SqlKeyword any, OraKeyword mining, OraKeyword model)
            : this(MemberValidation(select, any, mining, model) ? select : null,any,mining,model,0)
        {
        }

        private static bool MemberValidation(SqlKeyword select, SqlKeyword any, OraKeyword mining, OraKeyword model)
        {
            // Checks run in field order and only the first null is named. For example, a non-null
            // select with a null any gives ParamName "Any", even if mining and model are null as
            // well.
            string memberName = select is null ? "Select" : any is null ? "Any" : mining is null ? "Mining" : model is null ? "Model" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "OraSelectMiningModelGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// This overload does no validation. The unused int only makes its signature differ from
        /// the internal four-argument constructor. The Serializer builds nodes through it.
        /// </summary>
        protected OraSelectMiningModelGrant(
            SqlKeyword select, SqlKeyword any, OraKeyword mining, OraKeyword model, int
        	__filler)
            : base(0)
        {
            this.Select = select;
            this.Any = any;
            this.Mining = mining;
            this.Model = model;
        }

        /// <summary>
        /// Uses the same validation-in-initializer pattern as above, for nodes that carry a source
        /// location.
        /// </summary>
        internal OraSelectMiningModelGrant(SqlKeyword select, SqlKeyword any, OraKeyword mining,
            OraKeyword model, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(select, any, mining, model) ? select : null,any,mining,model)
        {
        }

        /// <summary>
        /// Passes false as the error flag to the base, marking a well-formed node.
        /// </summary>
        protected OraSelectMiningModelGrant(ref LocationInfo locationInfo, 
            SqlKeyword select, SqlKeyword any, OraKeyword mining, OraKeyword model)
            : base(ref locationInfo, false)
        {
            this.Select = select;
            this.Any = any;
            this.Mining = mining;
            this.Model = model;
        }

        protected OraSelectMiningModelGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal OraSelectMiningModelGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates an error node at a location: it passes true as the error flag and leaves every
        /// child null.
        /// </summary>
        protected internal OraSelectMiningModelGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected OraSelectMiningModelGrant(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "SelectMiningModelGrant";

        protected override int AstType
        {
            get
            {
                return OraConstants.SelectMiningModelGrant;
            }
        }

        /// <summary>
        /// Indices 0 to 3 follow the field order. SlotCount must equal the number of cases, and any
        /// other index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Select);
                case 1:
                    return slot.Fill(this.Any);
                case 2:
                    return slot.Fill(this.Mining);
                case 3:
                    return slot.Fill(this.Model);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
    
        /// <summary>
        /// The factory is created on first access and then kept in the static factory field.
        /// </summary>
        public static Factory<OraSelectMiningModelGrant, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        private class NodeFactory : Factory<OraSelectMiningModelGrant, Builder>
        {
            protected override OraSelectMiningModelGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraSelectMiningModelGrant(ref location);
            }

            protected override OraSelectMiningModelGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSelectMiningModelGrant(text);
            }

            public override Builder CreateBuilder(OraSelectMiningModelGrant node)
            {
                return new Builder(node);                
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Hides the inherited Copy so that it returns the derived type. The emitter builds the new
        /// node from the current child references, and TrackCopy then links it to the token source,
        /// which may be null.
        /// </summary>
        public new OraSelectMiningModelGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {            
            var result = OraEmit.Instance.CreateSelectMiningModelGrant(this.Select, this.Any, this.Mining, this.Model);

            TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Applies the context to each child in slot order and builds a new node from the results.
        /// This node is not changed, since its fields are readonly.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateSelectMiningModelGrant(ctx.Apply<SqlKeyword>(this.Select), ctx.Apply<SqlKeyword>(this.Any), ctx.Apply<OraKeyword>(this.Mining), ctx.Apply<OraKeyword>(this.Model));
        }
    
        /// <summary>
        /// Serves as the Serializer's Key. Each node type in these files has a different value.
        /// </summary>
        private const long uniqueKey = 639276723779666803L;

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSelectMiningModelGrant>
        {
            public override long Key
            {
                get
                {
                    return OraSelectMiningModelGrant.uniqueKey;
                }
            }

            protected override void WriteChildren(OraSelectMiningModelGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Select);
                ctx.Write(node.Any);
                ctx.Write(node.Mining);
                ctx.Write(node.Model);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them. A value of the wrong type
            /// fails its cast, and the filler constructor applies no null check.
            /// </summary>
            protected override OraSelectMiningModelGrant CreateObject(SerializerContext ctx)
            {
                var select = (SqlKeyword)ctx.Read();
                var any = (SqlKeyword)ctx.Read();
                var mining = (OraKeyword)ctx.Read();
                var model = (OraKeyword)ctx.Read();
                return new OraSelectMiningModelGrant(select, any, mining, model, 0);
            }
        }

        public class Builder : CompoundBuilder<OraSelectMiningModelGrant>
        {
            public Builder(OraSelectMiningModelGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.SelectMiningModelGrant; }
            }

            /// <summary>
            /// If an Origin is set, the builder returns a tracked copy of it. Otherwise the emitter
            /// builds a node from the collected comments, and an ArgumentNullException (the type
            /// MemberValidation throws, naming the member) is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override OraSelectMiningModelGrant BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.SelectMiningModelGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
#pragma warning restore 1591

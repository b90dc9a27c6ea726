/*
 * Models a syntax node with two children, a TdFunctionValuesKeyword and a SqlName, and provides
 * the ways to create, walk, copy and store it. Internal constructors reject null children and then
 * chain to protected constructors that only assign fields, while the error-node constructors leave
 * both children null. GetSlot exposes the children as slots 0 and 1, and Serializer writes and
 * reads them in that same order. Copy, Replace and the nested Builder each make a new node through
 * TdEmit instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization; 
using Miberia.AnsiSql.AST;
 
namespace Miberia.T12Data.Sql.Ast
{ 
    public class TdAlterFunctionValuesOption : TdCompound
    { 
         /// <summary>
         /// Both children are readonly, so a changed node is a new instance made by Copy, Replace
         /// or Builder; the error-node constructors leave them null.
         /// </summary>
         public readonly TdFunctionValuesKeyword Values;
        public readonly SqlName Name;
        public const string NodeName = "AlterFunctionValuesOption";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// base(0) runs; the ternary yields values because MemberValidation either throws or
        /// returns true, and the trailing 0 selects the assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterFunctionValuesOption(TdFunctionValuesKeyword values, SqlName name ) :
				this(MemberValidation(values, name) ? values : null, name,  0) { 
         }

        /// <summary>
        /// Checks the children in declaration order and reports only the first null one, so with
        /// both null the ArgumentNullException names "Values", not "Name".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdFunctionValuesKeyword values, SqlName name)
        {
				string nullMember =
							values == null ? "Values" :
							 name == null ? "Name" :
							 null;
				if (nullMember != null)
				{
					throw new ArgumentNullException(nullMember, "TdAlterFunctionValuesOption must not contain null members.");
				}

				return true;

         }

        /// <summary>
        /// Assigns without any null check; the unused int only keeps this signature apart from the
        /// validating one, and the Serializer calls this form directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterFunctionValuesOption(TdFunctionValuesKeyword values, SqlName name, int __filler) : base(0)
        {
            Values = values;
            Name = name;
         }


        [ExcludeFromCodeCoverage]
        internal TdAlterFunctionValuesOption(TdFunctionValuesKeyword values, SqlName name, ref LocationInfo locationInfo) : 
					this(ref locationInfo, MemberValidation(values, name) ? values : null, name) { 
         }

        [ExcludeFromCodeCoverage]
        protected TdAlterFunctionValuesOption(ref LocationInfo locationInfo, TdFunctionValuesKeyword values, SqlName name) : base(ref locationInfo, false)
        {
            Values = values;
            Name = name;
         }

        [ExcludeFromCodeCoverage]
        protected TdAlterFunctionValuesOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// NodeFactory uses this text form and the located form below to build error nodes whose
        /// Values and Name stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterFunctionValuesOption(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdAlterFunctionValuesOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdAlterFunctionValuesOption(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.AlterFunctionValuesOption; }
        }

        /// <summary>
        /// Slot indexes match SlotCount: 0 fills Values, 1 fills Name, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
            {
                return slot.Fill(Values);
            }

            if(index == 1)
            {
                return slot.Fill(Name);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, tying serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723623860036L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterFunctionValuesOption,TdAlterFunctionValuesOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument means keep the current child, so a child can't be cleared through Copy;
        /// TrackCopy links the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAlterFunctionValuesOption Copy(TdFunctionValuesKeyword values = null, SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null )
        { 
             var node = TdEmit.Instance.CreateAlterFunctionValuesOption(values == null ? this.Values : values, name ?? this.Name);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterFunctionValuesOption(ctx.Apply(Values), ctx.Apply(Name));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAlterFunctionValuesOption,Builder>
        {
            protected override TdAlterFunctionValuesOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterFunctionValuesOption(ref location);
            }

            protected override TdAlterFunctionValuesOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterFunctionValuesOption(text);
            }

            public override Builder CreateBuilder(TdAlterFunctionValuesOption node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that composition can discover it; WriteChildren and
        /// CreateObject must keep the same child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterFunctionValuesOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdAlterFunctionValuesOption node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                ctx.Write(node.Name);
            }

            protected override TdAlterFunctionValuesOption CreateObject(SerializerContext ctx)
            {
                // Reads Values then Name, matching WriteChildren, and uses the filler constructor,
                // so deserialized children skip the null check.
                return new TdAlterFunctionValuesOption((TdFunctionValuesKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TdAlterFunctionValuesOption>
        {
            public Builder(TdAlterFunctionValuesOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.values = origin.Values;
                    this.name.Value = origin.Name;
                }
             }

            public override int TypeId
            {
                get { return TdConstants.AlterFunctionValuesOption; }
            }

            TdFunctionValuesKeyword values;
            public TdFunctionValuesKeyword Values 
            {
				get { return this.values; }
				set 
				{
					// Null is accepted only when editing an origin, because BuildImpl then passes
					// null to Copy, which keeps the origin's Values.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Values value can't be null.");
					}

					this.values = value;
						SetModified();
					 
				}
			}
 
            Member<SqlName> name;
            public SqlName Name 
            {
				get { return this.name.Value; }
				set 
				{
					// Unlike Values, Name rejects null even when there is an origin; the value is
					// stored through SetValue with this builder as owner.
					name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
					  
				}
			}
 

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, a => ref a.name);
            }
            /// <summary>
            /// With an origin, the node is built through Copy, so a Values set to null falls back
            /// to origin.Values. Without an origin, TdEmit.AlterFunctionValuesOption creates the
            /// node, and an ArgumentNullException from an unset member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdAlterFunctionValuesOption BuildImpl() 
            {
                if (Origin != null)
                {   
                    return Origin.Copy(values, name.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.AlterFunctionValuesOption(this.values, name.GetValue());
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}

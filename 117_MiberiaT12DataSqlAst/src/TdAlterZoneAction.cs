/*
 * Represents an alter action applied to a zone root as an immutable syntax tree node with two
 * required children: the action keyword and the zone root. Internal constructors check both
 * children for null before storing them. Protected overloads, used by the serializer and for error
 * nodes, skip that check. Generic tree walkers reach the children through GetSlot and SlotCount,
 * and the nested Serializer writes and reads them in a fixed order. Copy, Replace and the nested
 * Builder never change this node; they produce new ones through TdEmit.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAlterZoneAction : TdCompound
    {
        //field
        public readonly SqlAlterActionKeyword Action;
        //field
        public readonly TdZoneRoot ZoneRoot;
        public const string NodeName = "AlterZoneAction";

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes action
        /// through unchanged. It exists only to run the null check before chaining to the
        /// unvalidated constructor. The trailing 0 just selects that overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterZoneAction(SqlAlterActionKeyword action, TdZoneRoot zoneRoot) : this(MemberValidation(action, zoneRoot)? action : null, zoneRoot, 0)
        {}


        /// <summary>
        /// Reports the first null child in declaration order, so when both are null the exception
        /// names Action rather than ZoneRoot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlAlterActionKeyword action,  TdZoneRoot zoneRoot )
        {
          
          string nullMember = 
                    action == null ? "Action" :
                    				zoneRoot == null ? "ZoneRoot" :
          null;

          if (nullMember != null)  throw new System.ArgumentNullException(nullMember, "TdAlterZoneAction must not contain null members.");
          return true;
        }

        /// <summary>
        /// Stores the children without checking them. It is reached after validation from the
        /// internal constructor, and directly from Serializer.CreateObject, so read-back children
        /// get no null check here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterZoneAction(SqlAlterActionKeyword action,  TdZoneRoot zoneRoot, int __filler) : base(0)
        {
			Action = action;
			        ZoneRoot = zoneRoot;
			    }


        /// <summary>
        /// Same validation as the positional constructor, and it also hands the source location,
        /// passed by reference, to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAlterZoneAction(SqlAlterActionKeyword action, TdZoneRoot zoneRoot, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(action, zoneRoot)? action : null, zoneRoot)
        {}



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterZoneAction(ref LocationInfo locationInfo, SqlAlterActionKeyword action, TdZoneRoot zoneRoot)
          : base(ref locationInfo, false)
        {
			Action = action;
		        ZoneRoot = zoneRoot;
		    }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterZoneAction(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// This and the next constructor build error nodes for NodeFactory, either from recovered
        /// text or from a location with the error flag set. Action and ZoneRoot stay null in such
        /// nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAlterZoneAction(Sequence<PlainAtom> text) : base(text)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdAlterZoneAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdAlterZoneAction(PlainAtom node) : base(node)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override int AstType
            {
                get { return TdConstants.AlterZoneAction; }
            }

        /// <summary>
        /// Slot 0 is Action and slot 1 is ZoneRoot, and any other index throws. This mapping and
        /// SlotCount must stay in step.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
                switch( index )
                {
					case 0: return slot.Fill(Action);
                    case 1: return slot.Fill(ZoneRoot);
					
                    default: throw new ArgumentException("Index out of bounds");
                }
            }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }


        /// <summary>
        /// Supplies error nodes and builders for this type. It is reached through the static
        /// Factory property, which creates the instance on first access and reuses it afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAlterZoneAction, Builder>
        {
			        protected override TdAlterZoneAction CreateErrorNode(ref LocationInfo location)
			        {
				            return new TdAlterZoneAction( ref location);
				        }

			        protected override TdAlterZoneAction CreateErrorNode(Sequence<PlainAtom> text)
			        {
				            return new TdAlterZoneAction(text);
				        }

			        public override Builder CreateBuilder(TdAlterZoneAction node)
			        {
				            return new Builder(node);
				        }
			    	}

        static private NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdAlterZoneAction, Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterZoneAction>
        {
	        public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Action before ZoneRoot. CreateObject reads them back in that same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdAlterZoneAction node, Zenletia.Common.Serialization.SerializerContext ctx)
            {

                        ctx.Write(node.Action);
                        ctx.Write(node.ZoneRoot);
			            }

            protected override TdAlterZoneAction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdAlterZoneAction((SqlAlterActionKeyword)ctx.Read(), (TdZoneRoot)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to tag records of this node type.
        /// </summary>
        private const long uniqueKey = 639276723623931240L;


		        /// <summary>
		        /// A null or omitted argument keeps the current child. An action argument is an
		        /// enum value, which SqlEmit turns into a keyword node. For example, Copy(zoneRoot:
		        /// z) keeps Action and swaps in z. The new node is then registered through
		        /// TrackCopy against the optional token source.
		        /// </summary>
		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			        public TdAlterZoneAction Copy(
              AlterActionKeyword? action = default(AlterActionKeyword?),
              TdZoneRoot zoneRoot = default(TdZoneRoot),
              ICopyTrackerTokenSource trackerTokenSource = default
              )
				        {
					            var instance = TdEmit.Instance.CreateAlterZoneAction(
				              action.HasValue? SqlEmit.Instance.AlterActionKeyword(action.Value) : Action,
              zoneRoot ?? ZoneRoot				              );
					            TrackCopy(instance, trackerTokenSource);
					            return instance;
					        }

		        /// <summary>
		        /// Passes each child through the replacer context and emits a new node from the
		        /// results, even when nothing was replaced.
		        /// </summary>
		        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		        protected override Compound Replace(ReplacerContext ctx)
		        {
          return TdEmit.Instance.CreateAlterZoneAction(
          	ctx.Apply(Action), 
ctx.Apply(ZoneRoot));
		        }


        /// <summary>
        /// Mutable counterpart used to edit or assemble a node. The action is held as an
        /// AlterActionKeyword enum taken from the original keyword's Kind. ZoneRoot is held in a
        /// Member, which can carry either a node or a nested builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAlterZoneAction>
        {
			            private AlterActionKeyword action;
			            private Member<TdZoneRoot> zoneRoot;

			            public Builder(TdAlterZoneAction origin = null) : base(origin)
			            {
				                if( origin != null )
				                {
					                    action = (AlterActionKeyword)origin.Action.Kind;
					                    zoneRoot.Value = origin.ZoneRoot;

				                }

				            }

            public override int TypeId
            {
                get { return TdConstants.AlterZoneAction; }
            }

			            public AlterActionKeyword Action
			            {
				                get { return action;}
				                set { var _ = Origin; action = value; SetModified();}
				            }

			            public TdZoneRoot ZoneRoot
			            {
				                get { return zoneRoot.Value;}
				                // Rejects null, because ZoneRoot is a required child.
				                set { zoneRoot.SetValue(value ?? throw new ArgumentNullException("value", "ZoneRoot value can't be null."), this);}
				            }

			            public TBuilder GetZoneRootBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			                where TNode : TdZoneRoot
			                where TBuilder : BaseBuilder, IAstBuilder<TNode>
			            {
			                return ((IBaseBuilder)this).GetBuilder<TdZoneRoot, TNode, TBuilder>(factory, ref zoneRoot);
			            }

			            public void SetZoneRootBuilder<TNode>(IAstBuilder<TNode> builder)
			                where TNode : TdZoneRoot
			            {
			                zoneRoot.SetBuilder(builder, this);
			            }

			            public MemberProxy<TdZoneRoot> GetZoneRootSlot()
			            {
			                return CreateMemberProxy<Builder, TdZoneRoot>(this,
			                    new MemberAccessor<TdZoneRoot, Builder>(static (builder) => ref builder.zoneRoot));
			            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so values the builder did not
            /// touch carry over and the copy is tracked. Without an origin, a fresh node is
            /// emitted, and an ArgumentNullException for an unset child is rethrown as a
            /// missing-member error. The action field is a value type, so when it was never set it
            /// holds the enum's default and is not reported as missing.
            /// </summary>
            protected override TdAlterZoneAction BuildImpl()
            {
                if( Origin != null)
                {
                    return Origin.Copy(
                        new AlterActionKeyword?(action),
						zoneRoot.GetValue(),
						CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AlterZoneAction(
						                      action,
						zoneRoot.GetValue(),
						Comments);
                    }
				        catch(ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

    }
}

/*
 * Represents an option setting written as a check keyword, an equals operator and an ON or OFF
 * keyword, as an immutable syntax-tree node with three children in that order. It follows the same
 * pattern of validating constructors, error-node factory, Copy, Replace and Serializer as the
 * other generated nodes. Unlike the node, the Builder stores the ON/OFF choice as an OnOffKeyword
 * enum value and never holds the equals operator. Copy turns that enum back into a fresh keyword
 * node through SqlEmit. GetSlot, WriteChildren and CreateObject share the same child order.
 */
#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
/// <summary>
/// Derives from TSqlCompound and implements ISqlSetOption. Unlike the ALTER LOGIN node it has no
/// InitToken or static constructor.
/// </summary>
public class TSqlCheckOnOff : TSqlCompound , ISqlSetOption {
        #pragma warning disable CA1822 // Mark members as static. They can not be made static because of backward compatibility.

        #region Factory

        /// <summary>
        /// Makes error nodes from a location (isError true) or from raw text, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlCheckOnOff, Builder>
        {
            protected override TSqlCheckOnOff
                CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlCheckOnOff(ref location);
            }

            protected override TSqlCheckOnOff
                CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlCheckOnOff(text);
            }

            public override Builder CreateBuilder(TSqlCheckOnOff node)
            {
                return new Builder(node);
            }
        }

        #endregion

        public const string NodeName = "CheckOnOff";
        /// <summary>
        /// Assigned only by the member constructors. Error nodes leave all three null.
        /// </summary>
        public readonly TSqlCheckPolicyExpirationKeyword Keyword;
        public readonly SqlOperator Equal;
        public readonly SqlOnOffKeyword OnOffKeyword;

        #region Constructors

        /// <summary>
        /// Validation runs in the initializer before the base constructor, and because it returns
        /// true or throws, keyword is always forwarded unchanged to the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCheckOnOff
            (TSqlCheckPolicyExpirationKeyword keyword, SqlOperator equal, SqlOnOffKeyword onOffKeyword)
            : this(MemberValidation(keyword, equal, onOffKeyword) ? keyword : null, equal, onOffKeyword, 0)
        {
        }
#pragma warning disable CS8824 // Parameter 'keyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'equal' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'onOffKeyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CA1062 // Validate arguments of public methods. Ignore: emitter methods are expected to receive non-null arguments, and return non-null values.
        /// <summary>
        /// Only the first null child, checked in the order Keyword, Equal, OnOffKeyword, is named.
        /// For example, with equal and onOffKeyword both null, ParamName is "Equal".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlCheckPolicyExpirationKeyword keyword, SqlOperator equal, SqlOnOffKeyword onOffKeyword)
        {
            var nullMember =
                keyword == null ? "Keyword" :
                equal == null ? "Equal" :
                onOffKeyword == null ? "OnOffKeyword" :
                default(string);
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(TSqlCheckOnOff)} must not contain null members.");

            return true;
        }
#pragma warning restore CA1062 // Validate arguments of public methods
#pragma warning restore CS8824 // Parameter 'onOffKeyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'equal' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'keyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).

        /// <summary>
        /// The int parameter only tells this unchecked overload apart from the validating one. The
        /// Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckOnOff
            (TSqlCheckPolicyExpirationKeyword keyword, SqlOperator equal, SqlOnOffKeyword onOffKeyword, int __filler)
            : base(0)
        {
                        this.Keyword = keyword;
            this.Equal = equal;
            this.OnOffKeyword = onOffKeyword;
        
        }

        [ExcludeFromCodeCoverage]
        internal TSqlCheckOnOff
            (TSqlCheckPolicyExpirationKeyword keyword, SqlOperator equal, SqlOnOffKeyword onOffKeyword,
             ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, equal, onOffKeyword) ? keyword : null, equal, onOffKeyword)
        {
        }
#pragma warning disable CS8824 // Parameter 'keyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'equal' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning disable CS8824 // Parameter 'onOffKeyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
        /// <summary>
        /// Passes the location with isError false and assigns the children without checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckOnOff(ref LocationInfo locationInfo,
                                          TSqlCheckPolicyExpirationKeyword keyword, SqlOperator equal, SqlOnOffKeyword onOffKeyword)
            : base( ref locationInfo , false  )
        {
            this.Keyword = keyword;
            this.Equal = equal;
            this.OnOffKeyword = onOffKeyword;
        }
#pragma warning restore CS8824 // Parameter 'onOffKeyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'equal' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
#pragma warning restore CS8824 // Parameter 'keyword' may be passed as a non-null parameter at runtime. (You can change IScriptEmitFactories.TSqlCheckOnOff to give the parameter a nullable type annotation to get more accurate warnings).
        /// <summary>
        /// No children are assigned, so a derived caller that passes isError false still gets a
        /// node with null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckOnOff( ref LocationInfo locationInfo , bool isError ) : base( ref locationInfo , isError )
        {
                    }

        /// <summary>
        /// Error node made from raw atom text, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
            internal TSqlCheckOnOff(Sequence<PlainAtom> text)
            : base(text)
        {
                    }        

        /// <summary>
        /// Location-based error node with isError true and no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
            internal TSqlCheckOnOff(ref LocationInfo locationInfo)
            : base(ref locationInfo , true)
        {
                    }

        /// <summary>
        /// Wraps a single atom with no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlCheckOnOff(PlainAtom node)
            : base(node)
        {
                    }

        #endregion

        /// <summary>
        /// Matches Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.CheckOnOff;

        /// <summary>
        /// Slots 0 to 2 are Keyword, Equal and OnOffKeyword, the same order the Serializer writes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return slot.Fill(this.Equal);
                case 2: return slot.Fill(this.OnOffKeyword);
                // Any other index throws, including one past the last slot.
                default: throw new ArgumentException( "Index out of bounds" );
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on the first access to this property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlCheckOnOff, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        #region Copy

        /// <summary>
        /// Equal is always reused. A null keyword keeps the current one. The ON/OFF choice is a
        /// nullable enum rather than a node, so leaving it out keeps the existing node along with
        /// its comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCheckOnOff Copy(TSqlCheckPolicyExpirationKeyword keyword = default, OnOffKeyword? onOffKeyword = default , ICopyTrackerTokenSource trackerTokenSource = null )
        {
            // When onOffKeyword has a value, a new keyword node with empty comments is built, even
            // if the kind equals the current one. For example, Copy(onOffKeyword: current kind)
            // still drops the comments on the old ON/OFF node.
            var copy = TSqlEmit.Instance.CreateCheckOnOff
                ( keyword ?? this.Keyword , this.Equal , !onOffKeyword.HasValue ? this.OnOffKeyword : SqlEmit.Instance.OnOffKeyword(onOffKeyword.Value, default(Comments)) );
            TrackCopy( copy , trackerTokenSource );
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the context's result for each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateCheckOnOff
                ( ctx.Apply(this.Keyword) , ctx.Apply(this.Equal) , ctx.Apply(this.OnOffKeyword) );
        }

        #endregion

        /// <summary>
        /// Edits the check keyword and the ON/OFF choice. The equals operator comes from the origin
        /// through Copy, or is left to the emitter when there is no origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlCheckOnOff>
        {
            #region Construction

            public Builder(TSqlCheckOnOff origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    // Converts the existing node's Kind into the enum the builder stores, so the
                    // node itself and its comments are not kept here.
                    onOffKeyword = (OnOffKeyword)origin.OnOffKeyword.Kind;
                }
            }

            #endregion

            public override int TypeId => TSqlConstants.CheckOnOff;

            #region Keyword

            TSqlCheckPolicyExpirationKeyword keyword;

            public TSqlCheckPolicyExpirationKeyword Keyword
            {
                get => this.keyword;
                set
                {
                    // Null is allowed only when the builder has an origin, because Copy then
                    // replaces a null keyword with the origin's. A fresh builder rejects null at
                    // once.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException
                            (nameof(value), nameof(Keyword) + " value can't be null.");
                    this.keyword = value;
                    SetModified();
                }
            }

            #endregion

            #region OnOffKeyword

            /// <summary>
            /// On a fresh builder this holds the enum's default until it is set. Nothing checks
            /// that it was set before building.
            /// </summary>
            OnOffKeyword onOffKeyword;

            public OnOffKeyword OnOffKeyword
            { 
                get => this.onOffKeyword;
                set
                {
                    this.onOffKeyword = value;
                    SetModified();
                }
            }

            #endregion

            /// <summary>
            /// With an origin, the non-nullable enum always converts to a nullable with a value, so
            /// Copy always builds a new ON/OFF keyword node, even when OnOffKeyword was never
            /// changed.
            /// </summary>
            protected override TSqlCheckOnOff BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy
                    ( this.keyword , this.onOffKeyword , this.CopyTrackerToken );
                // Without an origin, the keyword, the enum and the comments go to the emitter, and
                // an ArgumentNullException, for example from an unset keyword, becomes the
                // missing-member exception.
                try { return TSqlEmit.Instance.CheckOnOff
                    ( this.keyword , this.onOffKeyword , this.Comments ); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlCheckOnOff>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes in slot order. CreateObject must read in the same order for its casts to
            /// hold.
            /// </summary>
            protected override void WriteChildren(TSqlCheckOnOff node , SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Equal);
                ctx.Write(node.OnOffKeyword);
            }

            /// <summary>
            /// Reads the three children in write order and uses the unchecked constructor, so they
            /// are not null-checked.
            /// </summary>
            protected override TSqlCheckOnOff CreateObject(SerializerContext ctx)
            {
                return new TSqlCheckOnOff
                ( ( TSqlCheckPolicyExpirationKeyword ) ctx.Read() , ( SqlOperator ) ctx.Read() , ( SqlOnOffKeyword ) ctx.Read() , 0 );
            }
        }

        #endregion

        /// <summary>
        /// Serializer.Key returns this value.
        /// </summary>
        const long uniqueKey = 639276723842006357;
        private static NodeFactory factory;
        #pragma warning restore CA1822 // Mark members as static
    }
}

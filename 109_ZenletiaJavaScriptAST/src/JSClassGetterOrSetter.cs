/*
 * Represents a class getter or setter member as an immutable syntax node. It holds an optional
 * static keyword and a getter-or-setter property assignment, and inherits an optional trailing
 * semicolon from JSClassMember. Nodes come from JSEmit and are rebuilt through Copy or Replace.
 * They are edited through the nested Builder, whose BuildImpl either copies its origin or emits a
 * fresh node. The serializer writes the three children in slot order and reads them back in that
 * same order, so GetSlot, WriteChildren and CreateObject must stay aligned.
 */
#pragma warning disable CS1591
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    public class JSClassGetterOrSetter : JSClassMember
    {
        public readonly Option<JSKeyword> Static;
        public readonly Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> Property;
        public const string NodeName = "ClassGetterOrSetter";
        /// <summary>
        /// Created on the first read of Factory and cached for later calls.
        /// </summary>
        private static JSClassGetterOrSetter.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSClassGetterOrSetter, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads produce error nodes that carry only a location or raw
            /// text, so Static and Property stay unset.
            /// </summary>
            protected override JSClassGetterOrSetter CreateErrorNode(ref LocationInfo location) => new JSClassGetterOrSetter(ref location);
            protected override JSClassGetterOrSetter CreateErrorNode(Sequence<PlainAtom> text) => new JSClassGetterOrSetter(text);
            public override Builder CreateBuilder(JSClassGetterOrSetter node) => new Builder(node);
        }
        /// <summary>
        /// The Export attribute lets a composition container discover this delegate as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSClassGetterOrSetter>
        {
            public override long Key => JSClassGetterOrSetter.uniqueKey;
            /// <summary>
            /// Children are written as Static, Property, Semicolon, and CreateObject reads them in
            /// that order, so reordering only one side breaks a round trip.
            /// </summary>
            protected override void WriteChildren(JSClassGetterOrSetter node, SerializerContext ctx)
            {
                node.Static.Serialize(ctx);
                node.Property.Serialize(ctx);
                node.Semicolon.Serialize(ctx);
            }
            /// <summary>
            /// Passes 0 to select the filler constructor, which assigns the members it reads
            /// directly, with no null check.
            /// </summary>
            protected override JSClassGetterOrSetter CreateObject(SerializerContext ctx) => new JSClassGetterOrSetter(Option<JSKeyword>.Read(ctx), Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment>.Read(ctx), Option<JSPunctuator>.Read(ctx), 0);
        }
        private const long uniqueKey = 637496830610978441L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property)
        {
            string c = property.Value == null ? "Property" : null;
            if ((object)c != null)
                throw new System.ArgumentNullException(c, "JSClassGetterOrSetter must not contain null members.");
            return true;
        }
        /// <summary>
        /// Forwards with filler 0 to the constructor that assigns members; the int parameter exists
        /// only to tell the overloads apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSClassGetterOrSetter(Option<JSKeyword> @static, Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property, Option<JSPunctuator> semicolon) : this(@static, property, semicolon, 0) { }

        [ExcludeFromCodeCoverage]
        internal JSClassGetterOrSetter(Option<JSKeyword> @static, Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, @static, property, semicolon) { }

        [ExcludeFromCodeCoverage]
        protected JSClassGetterOrSetter(Option<JSKeyword> @static, Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property, Option<JSPunctuator> semicolon, int __filler) : base(semicolon, 0)
        {
            Static = @static;
            Property = property;
        }
        [ExcludeFromCodeCoverage]
        protected JSClassGetterOrSetter(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<JSKeyword> @static, Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property, Option<JSPunctuator> semicolon) : base(ref locationInfo, semicolon)
        {
            Static = @static;
            Property = property;
        }
        [ExcludeFromCodeCoverage]
        protected JSClassGetterOrSetter(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal JSClassGetterOrSetter(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// The error-node constructors pass isError true or wrap existing text or an atom; none of
        /// them assign the child fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSClassGetterOrSetter(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected JSClassGetterOrSetter(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.ClassGetterOrSetter;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Static.Fill(ref slot);
                case 1:
                    return Property.Fill(ref slot);
                case 2:
                    return Semicolon.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<JSClassGetterOrSetter, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        protected override JSClassMember CopyClassMember(bool? semicolon, ICopyTrackerTokenSource trackerTokenSource)
        {
            bool? semicolon1 = semicolon;
            ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
            return this.Copy(null, default(Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment>), semicolon1, trackerTokenSource1);
        }
        [ExcludeFromCodeCoverage]
        public JSClassGetterOrSetter Copy(bool? @static = null, Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property = default, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSClassGetterOrSetter node = JSEmit.Instance.CreateClassGetterOrSetter(@static.HasValue ? (@static.Value ? (Option<JSKeyword>)Keyword.Static : Option.Empty) : Static, property.Kind == 0 ? Property : property, semicolon.HasValue ? (semicolon.Value ? (Option<JSPunctuator>)Punctuator.Semicolon : Option.Empty) : Semicolon);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateClassGetterOrSetter(ctx.Apply<JSKeyword>(Static), ctx.Apply<JSGetterPropertyAssignment, JSSetterPropertyAssignment>(Property), ctx.Apply<JSPunctuator>(Semicolon));
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSClassGetterOrSetter>
        {
            /// <summary>
            /// Tri-state value: null means no explicit choice, so a Copy from Origin keeps the
            /// origin's static keyword.
            /// </summary>
            private bool? @static;
            private Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> property;
            public Builder(JSClassGetterOrSetter origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present keyword is recorded, as true; an absent one leaves the field
                    // null, and Copy then keeps the origin's empty Static.
                    if ((origin.Static.HasValue))
                        @static = new bool?(origin.Static.HasValue);
                    property = origin.Property;
                    if ((origin.Semicolon.HasValue))
                        semicolon = new bool?(origin.Semicolon.HasValue);
                }
            }
            public override int TypeId => JSConstants.ClassGetterOrSetter;
            public bool? Static
            {
                get => @static;
                set
                {
                    @static = value;
                    SetModified();
                }
            }
            private ChoiceBuilder<JSGetterPropertyAssignment, JSSetterPropertyAssignment> propertyBuilder;
            /// <summary>
            /// Created on first access from the current property and kept until Property is set
            /// again.
            /// </summary>
            public ChoiceBuilder<JSGetterPropertyAssignment, JSSetterPropertyAssignment> PropertyBuilder => propertyBuilder ?? (propertyBuilder = CreateChoiceBuilder(property));
            public Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment> Property
            {
                get => property;
                set
                {
                    // The null check applies only when building from scratch; with an origin, Copy
                    // keeps the origin's Property whenever the given Choice has Kind 0.
                    if ((Origin == null && value.Value == null))
                        throw new System.ArgumentNullException("value", "Property value can't be null.");
                    property = value;
                    SetModified();
                    // Dropping the cached builder stops BuildImpl from overwriting the value just
                    // set with an older builder's result.
                    propertyBuilder = null;
                }
            }
            private bool? semicolon;
            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    semicolon = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, this delegates to Copy so that unset fields keep the origin's
            /// children; otherwise it asks JSEmit for a new node carrying the builder's comments. A
            /// pending PropertyBuilder is built first and its result stored back into property.
            /// </summary>
            protected override JSClassGetterOrSetter BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(this.@static, propertyBuilder != null ? (property = ((BaseBuilder<Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment>>)this.propertyBuilder).Build()) : this.property, this.semicolon, this.CopyTrackerToken);
                }
                try
                {
                    return JSEmit.Instance.ClassGetterOrSetter(propertyBuilder != null ? (property = ((BaseBuilder<Choice<JSGetterPropertyAssignment, JSSetterPropertyAssignment>>)this.propertyBuilder).Build()) : this.property, this.@static, this.semicolon, this.Comments);
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // Turns a required member reported missing by JSEmit into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(argumentNullException);
                }
            }
        }
    }
}
#pragma warning restore CS1591

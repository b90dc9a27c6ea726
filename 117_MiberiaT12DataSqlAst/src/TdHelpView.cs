/*
 * Defines the syntax node for a Teradata HELP VIEW statement. It holds the HELP keyword, the VIEW
 * keyword and the view name as three readonly children. The validating constructors reject a null
 * child before the field-assigning constructors run. The error constructors, reached through the
 * nested NodeFactory, leave the children unset. GetSlot, SlotCount and the nested Serializer all
 * use the same Help, View, Name order, and Copy, Replace and the nested Builder produce new nodes
 * through TdEmit.Instance instead of changing an existing one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.AnsiSql.AST;

    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    
    /// <summary>
    /// Represents a Teradata HELP VIEW statement.
    /// </summary>
    /// <remarks>
    /// Rule:
    ///     dataDefinition : HELP VIEW
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
    public class TdHelpView : SqlDataDefinitionLanguage, IT12DataAst
    {
        /// <summary>
        /// The children are readonly, so a node with a different child has to be made through Copy,
        /// Replace or Builder.
        /// </summary>
        public readonly TdKeyword Help;
        public readonly SqlKeyword View;
        public readonly SqlName Name;
        public new const string NodeName = "HelpView";

        /// <summary>
        /// Assigned once, by the static constructor, from TdLanguageServices.InitToken.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor executes. It returns true on success, so help is passed through
        /// unchanged.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TdHelpView(TdKeyword help, SqlKeyword view, SqlName name)
            : this(MemberValidation(help, view, name) ? help : null, view, name, 0)
        {
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword help, SqlKeyword view, SqlName name)
        {
            // Members are checked in declaration order and only the first null one is reported.
            // For example, help set with view and name both null gives the parameter name "View".
            string __memberName = help is null ? "Help"
                : view is null ? "View"
                : name is null ? "Name"
                : null;
            if (!(__memberName is null))
            {
                throw new System.ArgumentNullException(__memberName, "TdHelpView must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without validation, and Serializer.CreateObject calls this overload
        /// directly. The filler argument only separates this signature from the validating
        /// three-argument one.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdHelpView(TdKeyword help, SqlKeyword view, SqlName name, int __filler)
            : base(0)
        {
            // The value is read and discarded. By C# rules the static constructor has already
            // assigned InitToken before any instance constructor runs.
            _ = InitToken;
            Help = help;
            View = view;
            Name = name;
            
        }

        /// <summary>
        /// Validates like the three-argument constructor and also records the source location
        /// passed by reference.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TdHelpView(TdKeyword help, SqlKeyword view, SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(help, view, name) ? help : null, view, name)
        {

        }

        /// <summary>
        /// The false flag marks a regular, non-error node.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdHelpView(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword view, SqlName name)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Help = help;
            View = view;
            Name = name;
            
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; no children are assigned.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdHelpView(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, and Help, View and Name stay
        /// null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TdHelpView(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
            
        }

        /// <summary>
        /// Builds a location-only node that passes true as the error flag and leaves every child
        /// null; NodeFactory uses it for error nodes.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TdHelpView(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }

        /// <summary>
        /// Built from a single atom through the base class, with all children left null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdHelpView(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant, so the two must stay in step.
                return TdConstants.HelpView;
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Help, 1 is View and 2 is Name, matching SlotCount and the Serializer's
            // write order. Any other index, negative ones included, throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return slot.Fill(View);
                case 2: return slot.Fill(Name);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indexes GetSlot handles.
                return 3;
            }
        }


        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as the key for this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723623716807L;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdHelpView, Builder> Factory
        {
            get
            {
                // The NodeFactory is created only while the cached field is still null and is
                // reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        public new TdHelpView Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the name can be swapped. A null argument keeps the current Name, and Help and
            // View are carried into the new node as they are.
            TdHelpView ret = TdEmit.Instance.CreateHelpView(Help, View, name ?? Name);
            // Links the new node to this one through the optional tracker source.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child and builds a new node from the three results,
            // leaving this node unchanged.
            return TdEmit.Instance.CreateHelpView(ctx.Apply(Help), ctx.Apply(View), ctx.Apply(Name));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        static TdHelpView()
        {
            // Reading a static field of TdLanguageServices makes its static initialization run
            // before this type's completes.
            InitToken = TdLanguageServices.InitToken;
        }


        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHelpView, Builder>
        {

            /// <summary>
            /// The error node keeps the location but has no children.
            /// </summary>
            protected override TdHelpView CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpView(ref location);
            }

            protected override TdHelpView CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpView(text);
            }

            /// <summary>
            /// The builder starts from the given node, so its name member is seeded from that node.
            /// </summary>
            public override Builder CreateBuilder(TdHelpView node)
            {
                return new Builder(node);
            }
        }

        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHelpView>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdHelpView node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in the
                // same order with matching casts.
                ctx.Write(node.Help);
                ctx.Write(node.View);
                ctx.Write(node.Name);
                
            }

            protected override TdHelpView CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so whatever the three reads return is
                // stored without null checks.
                return new TdHelpView((TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdHelpView>
        {
            /// <summary>
            /// With an origin, the name member starts from the origin's Name. The builder does not
            /// hold the two keywords at all.
            /// </summary>
            public Builder(TdHelpView origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
                
            }

            /// <summary>
            /// Holds either a plain value or a nested builder for the view name.
            /// </summary>
            Member<SqlName> name;

            public override int TypeId
            {
                get
                {
                    return TdConstants.HelpView;
                }
            }

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }

                set
                {
                    // Null is rejected with ArgumentNullException instead of clearing the member.
                    name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The name member is passed by reference, so the child builder obtained through
                // the factory is stored in this builder's own state.
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The static lambda returns a ref to the builder's name field, so the proxy reads
                // and writes it without capturing an instance.
                return CreateMemberProxy(this, static (Builder builder) => ref builder.name);
            }

            protected override TdHelpView BuildImpl()
            {
                // Editing an existing node copies it with the builder's current name, keeps its
                // Help and View, and tracks the copy with CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }

                // For a new node the builder holds no keywords, so only the name and Comments are
                // passed to TdEmit.Instance.HelpView.
                try
                {
                    return TdEmit.Instance.HelpView(name.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Any null-argument failure during construction is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

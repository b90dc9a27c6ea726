// Replaces the builder types of the maker's framework Zenletia.Common.AST (not in the first commit):
// BaseBuilder (with its nested Member<T>, IBaseBuilder and MemberAccessor<T,TOwner>), BaseBuilder<T>,
// CompoundBuilder<T>, IBuilder<T>, IAstBuilder<T>, MemberProxy<T>, IBuilderSlot(<T>),
// IBuilderFactory<TNode,TBuilder> and Factory<TNode,TBuilder>. A builder is the mutable form of a
// node: it starts empty or from an origin node, members are set (as values or as nested builders),
// and Build() makes the node. The name Zenletia.Common.AST.BaseBuilder is a type, not a namespace
// (see README.md, "Decisions").
using Zenletia.Common.Tools;

namespace Zenletia.Common.AST;

/// <summary>Something that builds a <typeparamref name="T"/>.</summary>
public interface IBuilder<out T>
{
    T Build();
}

/// <summary>A builder of a node.</summary>
public interface IAstBuilder<out T> : IBuilder<T>
{
}

/// <summary>Makes builders for nodes of one type (the node's static <c>Factory</c>).</summary>
public interface IBuilderFactory<in TNode, out TBuilder>
{
    /// <summary>A builder that starts from <paramref name="node"/> (a new, empty one for null).</summary>
    TBuilder CreateBuilder(TNode node);
}

/// <summary>The place a builder can put a node: a member of another builder, or an item of a sequence builder.</summary>
public interface IBuilderSlot
{
}

/// <summary>A member of a builder holding a <typeparamref name="T"/>.</summary>
public interface IBuilderSlot<T> : IBuilderSlot
{
    T Value { get; set; }

    void SetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T;

    TBuilder GetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : T
        where TBuilder : BaseBuilder, IAstBuilder<TNode>;
}

/// <summary>The base of all builders.</summary>
public abstract class BaseBuilder : BaseBuilder.IBaseBuilder
{
    private bool modified;
    private Comments comments;

    /// <summary>The members every builder has: nested-builder creation for a member.</summary>
    public interface IBaseBuilder
    {
        TBuilder GetBuilder<TSlot, TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory, ref Member<TSlot> member)
            where TNode : TSlot
            where TBuilder : BaseBuilder, IAstBuilder<TNode>;

        Exception GetMissingMemberException(Exception ex);

        /// <summary>The nested builder of a member of <paramref name="owner"/>.</summary>
        static TBuilder GetBuilder<TSlot, TNode, TBuilder>(IBaseBuilder owner, IBuilderFactory<TNode, TBuilder> factory, ref Member<TSlot> member)
            where TNode : TSlot
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => owner.GetBuilder(factory, ref member);
    }

    /// <summary>Returns the member a builder field holds (used to make a <see cref="MemberProxy{T}"/>).</summary>
    public delegate ref Member<T> MemberAccessor<T, TOwner>(TOwner owner);

    /// <summary>Same as <see cref="MemberAccessor{T,TOwner}"/>, for accessors that take the owner by reference.</summary>
    public delegate ref Member<T> RefMemberAccessor<T, TOwner>(ref TOwner owner);

    /// <summary>
    /// A member of a builder: a node value, or a nested builder that makes it. Setting either through
    /// <see cref="SetValue"/>/<see cref="SetBuilder"/> marks the owner modified; assigning
    /// <see cref="Value"/> directly (as constructors do when loading an origin) does not.
    /// </summary>
    public struct Member<T>
    {
        private T value;
        private object builder;
        private bool hasValue;
        private bool modified;

        /// <summary>The stored value (not the nested builder's result).</summary>
        public T Value
        {
            readonly get => value;
            set
            {
                this.value = value;
                hasValue = value != null;
                builder = null;
            }
        }

        /// <summary>True when a value or a builder is held.</summary>
        public readonly bool HasValue => hasValue || builder != null;

        /// <summary>True once the member was set (value or builder) or its builder handed out.</summary>
        public readonly bool IsModified => modified;

        /// <summary>The nested builder, or null.</summary>
        public readonly IAstBuilder<T> Builder => builder as IAstBuilder<T>;

        /// <summary>The value: built by the nested builder when there is one, else the stored value.</summary>
        public readonly T GetValue() => builder is IAstBuilder<T> b ? b.Build() : value;

        /// <summary>Same as <see cref="GetValue"/>; default when nothing is held.</summary>
        public readonly T GetValueOrDefault() => GetValue();

        /// <summary>The value (built when a builder stands for it) handed to <paramref name="convert"/>, e.g. <c>GetValue(Option.New)</c> for an optional member.</summary>
        public readonly TResult GetValue<TResult>(Func<T, TResult> convert) => convert(GetValue());

        /// <summary>The value as the node type <typeparamref name="TNode"/> (callers name the member's own type).</summary>
        public readonly TNode GetValue<TNode>() where TNode : T => (TNode)GetValue();

        /// <summary>Stores a value, drops any nested builder and marks the owner modified.</summary>
        public void SetValue(T value, BaseBuilder owner)
        {
            Value = value;
            modified = true;
            owner?.SetModified();
        }

        /// <summary>Stores a nested builder (null clears it) and marks the owner modified.</summary>
        public void SetBuilder<TNode>(IAstBuilder<TNode> builder, BaseBuilder owner) where TNode : T
        {
            if (builder is BaseBuilder nested && owner != null)
                nested.OwnerBuilder ??= owner;
            this.builder = builder;
            modified = true;
            owner?.SetModified();
        }

        /// <summary>Stores a nested builder (null clears it); the owner sees the change through <see cref="IsModified"/>.</summary>
        public void SetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T => SetBuilder(builder, null);

        /// <summary>
        /// The nested builder of type <typeparamref name="TBuilder"/>: the one held, or a new one made by
        /// <paramref name="factory"/> from the current value (empty when the value is not a
        /// <typeparamref name="TNode"/>). The owner is marked modified, as the caller may change it.
        /// </summary>
        public TBuilder GetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory, BaseBuilder owner)
            where TNode : T
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            modified = true;
            owner?.SetModified();
            if (builder is TBuilder existing)
                return existing;
            var current = builder is IAstBuilder<T> b ? b.Build() : value;
            var created = factory.CreateBuilder(current is TNode node ? node : default);
            created.OwnerBuilder ??= owner;
            builder = created;
            return created;
        }
    }

    protected BaseBuilder()
    {
    }

    /// <summary>
    /// The builder this one stands in (as a member's nested builder or a list's item builder); null for a
    /// builder made on its own. <see cref="BuilderExtensions.GetOwner{T}"/> walks this chain.
    /// </summary>
    public BaseBuilder OwnerBuilder { get; internal set; }

    /// <summary>True once a member was changed (through the builder or through the member itself).</summary>
    public bool IsModified => modified || MemberFields.AnyModified(this);

    /// <summary>Marks the builder changed, so Build makes a new node.</summary>
    public void SetModified() => modified = true;

    /// <summary>Comments put on the built node's first token (when it is built from scratch).</summary>
    public Comments Comments
    {
        get => comments;
        set
        {
            comments = value;
            SetModified();
        }
    }

    /// <summary>Told of every copy the builder makes of its origin.</summary>
    public ICopyTrackerTokenSource CopyTrackerToken { get; set; }

    private List<IComment> pendingAbove, pendingBelow;

    /// <summary>Comments to put above the built node's first token (see <see cref="CommentBuilderExtensions.AddCommentsAbove"/>).</summary>
    internal List<IComment> PendingAbove => pendingAbove ??= new List<IComment>();

    /// <summary>Comments to put below the built node's last token (see <see cref="CommentBuilderExtensions.AddCommentsBelow"/>).</summary>
    internal List<IComment> PendingBelow => pendingBelow ??= new List<IComment>();

    /// <summary>Puts the comments added through the builder on <paramref name="node"/> (once built).</summary>
    protected TNode ApplyPendingComments<TNode>(TNode node)
    {
        if (node is IAst ast && ((pendingAbove?.Count ?? 0) > 0 || (pendingBelow?.Count ?? 0) > 0))
        {
            var above = pendingAbove?.ToList();
            var below = pendingBelow?.ToList();
            Zenletia.Common.Tools.CommentsManager.ApplyToComments(ast,
                above: above == null ? null : b => b.AddRange(above),
                below: below == null ? null : b => b.AddRange(below));
        }
        return node;
    }

    /// <summary>
    /// Turns the null-argument error of an emitter (a required member never set) into the error callers
    /// of Build see: which member of which builder is missing.
    /// </summary>
    public Exception GetMissingMemberException(Exception ex)
        => new InvalidOperationException($"{GetType().FullName}: the member '{(ex as ArgumentException)?.ParamName ?? "?"}' was never set.", ex);

    private bool readOnly;

    /// <summary>Called when the builder made its node: setters that call <see cref="CheckReadOnly"/> refuse changes from now on.</summary>
    protected void MakeReadOnly() => readOnly = true;

    /// <summary>Throws when the builder already made its node and may no longer be changed.</summary>
    protected void CheckReadOnly()
    {
        if (readOnly)
            throw new InvalidOperationException($"{GetType().FullName} already built its node and cannot be changed.");
    }

    /// <summary>The nested builder of a member (see <see cref="Member{T}.GetBuilder{TNode,TBuilder}"/>).</summary>
    protected TBuilder GetBuilder<TSlot, TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory, ref Member<TSlot> member)
        where TNode : TSlot
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => member.GetBuilder(factory, this);

    TBuilder IBaseBuilder.GetBuilder<TSlot, TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory, ref Member<TSlot> member)
        => member.GetBuilder(factory, this);

    /// <summary>The nested builder of a member of <paramref name="owner"/>.</summary>
    public static TBuilder GetBuilder<TSlot, TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory, ref Member<TSlot> member, BaseBuilder owner)
        where TNode : TSlot
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => member.GetBuilder(factory, owner);

    /// <summary>Stores a nested builder in a member of this builder.</summary>
    protected void SetBuilder<T>(IAstBuilder<T> builder, ref Member<T> member) => member.SetBuilder(builder, this);

    /// <summary>A handle on one member of this builder.</summary>
    protected MemberProxy<T> CreateMemberProxy<TOwner, T>(MemberAccessor<T, TOwner> accessor)
        where TOwner : BaseBuilder
        => CreateMemberProxy((TOwner)this, accessor);

    /// <summary>A handle on one member of <paramref name="owner"/>.</summary>
    public static MemberProxy<T> CreateMemberProxy<TOwner, T>(TOwner owner, MemberAccessor<T, TOwner> accessor)
        where TOwner : BaseBuilder
        => new MemberProxy<T>.Of<TOwner>(owner, accessor);

    /// <summary>A handle on one member of <paramref name="owner"/>.</summary>
    public static MemberProxy<T> CreateMemberProxy<TOwner, T>(TOwner owner, RefMemberAccessor<T, TOwner> accessor)
        where TOwner : BaseBuilder
    {
        var box = new System.Runtime.CompilerServices.StrongBox<TOwner>(owner);
        return new MemberProxy<T>.Of<TOwner>(owner, (TOwner _) => ref accessor(ref box.Value));
    }

    /// <summary>A builder for a sequence member, starting with its items.</summary>
    protected SequenceBuilder<T> CreateSequenceBuilder<T>(Sequence<T> sequence)
    {
        SetModified();
        return new SequenceBuilder<T>(sequence) { OwnerBuilder = this };
    }

    /// <summary>A builder for a separated sequence member, starting with its items.</summary>
    protected SequenceBuilder<T, TSeparator> CreateSequenceBuilder<T, TSeparator>(Sequence<T, TSeparator> sequence)
    {
        SetModified();
        return new SequenceBuilder<T, TSeparator>(sequence) { OwnerBuilder = this };
    }

    /// <summary>A builder for a choice member, starting with its value.</summary>
    protected ChoiceBuilder<T1, T2> CreateChoiceBuilder<T1, T2>(Choice<T1, T2> choice)
    {
        SetModified();
        return new ChoiceBuilder<T1, T2>(choice) { OwnerBuilder = this };
    }

    /// <summary>A builder for a three-way choice member, starting with its value.</summary>
    protected ChoiceBuilder<T1, T2, T3> CreateChoiceBuilder<T1, T2, T3>(Choice<T1, T2, T3> choice)
    {
        SetModified();
        return new ChoiceBuilder<T1, T2, T3>(choice) { OwnerBuilder = this };
    }
}

/// <summary>A builder of <typeparamref name="T"/>.</summary>
public abstract class BaseBuilder<T> : BaseBuilder, IBuilder<T>
{
    /// <summary>Makes the value.</summary>
    public abstract T Build();
}

/// <summary>
/// The builder of a compound: <see cref="Build"/> returns the origin itself while nothing changed,
/// else the node made by <see cref="BuildImpl"/> (a tracked copy of the origin, or a new node).
/// </summary>
public abstract class CompoundBuilder<T> : BaseBuilder<T>, IAstBuilder<T> where T : class
{
    protected CompoundBuilder(T origin)
    {
        Origin = origin;
    }

    /// <summary>The node the builder started from, or null.</summary>
    public T Origin { get; }

    /// <summary>The node kind the builder makes.</summary>
    public abstract int TypeId { get; }

    /// <summary>Makes the node from the members.</summary>
    protected abstract T BuildImpl();

    /// <summary>Called with this builder when <see cref="Build"/> starts, before its members are read (a last member can still be added).</summary>
    public Action<BaseBuilder> OnBuildStarted { get; set; }

    public override T Build()
    {
        OnBuildStarted?.Invoke(this);
        MakeReadOnly();
        if (Origin != null && !IsModified)
            return ApplyPendingComments(Origin);
        return ApplyPendingComments(BuildImpl());
    }

    /// <summary>
    /// Runs <paramref name="build"/> (an emitter call made from the builder's members) and turns the
    /// emitter's null-argument error (a required member never set) into <see cref="BaseBuilder.GetMissingMemberException"/>.
    /// </summary>
    protected T Try(Func<T> build)
    {
        try
        {
            return build();
        }
        catch (ArgumentNullException ex)
        {
            throw GetMissingMemberException(ex);
        }
    }

    /// <summary>The node <see cref="BuildImpl"/> makes, or an empty option when a required member was never set.</summary>
    protected Option<T> TryBuildImpl()
    {
        try
        {
            return Option.New(BuildImpl());
        }
        catch (ArgumentNullException)
        {
            return Option.Empty;
        }
        catch (InvalidOperationException)
        {
            return Option.Empty;
        }
    }
}

/// <summary>A handle on one member of a builder, to read, set or build it from outside.</summary>
public abstract class MemberProxy<T> : IBuilderSlot<T>, IOwnedBuilderSlot
{
    BaseBuilder IOwnedBuilderSlot.OwnerBuilder => OwnerBuilder;

    private protected MemberProxy()
    {
    }

    public abstract T Value { get; set; }

    public abstract void SetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : T;

    public abstract TBuilder GetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : T
        where TBuilder : BaseBuilder, IAstBuilder<TNode>;

    /// <summary>The builder whose member this is.</summary>
    internal abstract BaseBuilder OwnerBuilder { get; }

    internal sealed class Of<TOwner> : MemberProxy<T> where TOwner : BaseBuilder
    {
        internal override BaseBuilder OwnerBuilder => owner;

        private readonly TOwner owner;
        private readonly BaseBuilder.MemberAccessor<T, TOwner> accessor;

        public Of(TOwner owner, BaseBuilder.MemberAccessor<T, TOwner> accessor)
        {
            this.owner = owner;
            this.accessor = accessor;
        }

        public override T Value
        {
            get => accessor(owner).GetValue();
            set => accessor(owner).SetValue(value, owner);
        }

        public override void SetBuilder<TNode>(IAstBuilder<TNode> builder) => accessor(owner).SetBuilder(builder, owner);

        public override TBuilder GetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            => accessor(owner).GetBuilder(factory, owner);
    }
}

/// <summary>
/// The factory of a node type (its static <c>Factory</c> property): makes builders, and error nodes for
/// text that did not parse.
/// </summary>
public abstract class Factory<TNode, TBuilder> : Factory<TNode>, IBuilderFactory<TNode, TBuilder>
{
    /// <summary>A builder that starts from <paramref name="node"/> (empty for null).</summary>
    public abstract TBuilder CreateBuilder(TNode node);

    /// <summary>A new, empty builder.</summary>
    public TBuilder CreateBuilder() => CreateBuilder(default);

    /// <summary>An error node at a source location.</summary>
    protected internal abstract TNode CreateErrorNode(ref LocationInfo location);

    /// <summary>An error node holding the raw tokens that did not parse.</summary>
    protected internal abstract TNode CreateErrorNode(Sequence<PlainAtom> text);

    /// <summary>An error node at a source location.</summary>
    public override TNode NewErrorNode(ref LocationInfo location) => CreateErrorNode(ref location);

    /// <summary>An error node holding the raw tokens that did not parse.</summary>
    public override TNode NewErrorNode(Sequence<PlainAtom> text) => CreateErrorNode(text);
}

/// <summary>
/// The factory of a node type as the parser runtime sees it (TryRecover, Seq): it makes the error node
/// for text that did not parse. (Added for the parser runtime, stubs/Zenletia.Common.Tools.Parser.)
/// </summary>
public abstract class Factory<TNode>
{
    /// <summary>An error node at a source location.</summary>
    public abstract TNode NewErrorNode(ref LocationInfo location);

    /// <summary>An error node holding the raw tokens that did not parse.</summary>
    public abstract TNode NewErrorNode(Sequence<PlainAtom> text);
}

/// <summary>Finds the <see cref="BaseBuilder.Member{T}"/> fields of builder classes, to see whether any was set.</summary>
internal static class MemberFields
{
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, Func<object, bool>[]> Checks = new();

    public static bool AnyModified(BaseBuilder builder)
    {
        foreach (var check in Checks.GetOrAdd(builder.GetType(), Find))
        {
            if (check(builder))
                return true;
        }
        return false;
    }

    private static Func<object, bool>[] Find(Type type)
    {
        var checks = new List<Func<object, bool>>();
        for (var t = type; t != null && t != typeof(BaseBuilder); t = t.BaseType)
        {
            foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
            {
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(BaseBuilder.Member<>))
                {
                    var isModified = f.FieldType.GetProperty(nameof(BaseBuilder.Member<object>.IsModified));
                    checks.Add(b => (bool)isModified.GetValue(f.GetValue(b)));
                }
            }
        }
        return checks.ToArray();
    }
}

/// <summary>A slot that is a member of a builder (see <see cref="BuilderExtensions.GetOwner{T}"/>).</summary>
internal interface IOwnedBuilderSlot
{
    BaseBuilder OwnerBuilder { get; }
}

/// <summary>The forms in which node builders hand a member's nested builder to or from a builder seen as <see cref="IAstBuilder{T}"/>.</summary>
public static class BuilderExtensions
{
    /// <summary>Stores <paramref name="builder"/> as the nested builder of <paramref name="member"/> of <paramref name="owner"/>.</summary>
    public static void SetBuilder<T>(this IAstBuilder<T> builder, ref BaseBuilder.Member<T> member, BaseBuilder owner)
        => member.SetBuilder(builder, owner);

    /// <summary>Stores <paramref name="builder"/> as the nested builder of <paramref name="member"/> of <paramref name="owner"/>.</summary>
    public static void SetBuilder<T>(this IAstBuilder<T> builder, BaseBuilder owner, ref BaseBuilder.Member<T> member)
        => member.SetBuilder(builder, owner);

    /// <summary>The nested builder of <paramref name="member"/>, a member of the builder <paramref name="owner"/>.</summary>
    public static TBuilder GetBuilder<TOwner, TSlot, TNode, TBuilder>(this IAstBuilder<TOwner> owner, IBuilderFactory<TNode, TBuilder> factory, ref BaseBuilder.Member<TSlot> member)
        where TNode : TSlot
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
        => member.GetBuilder(factory, owner as BaseBuilder);

    /// <summary>
    /// The nearest builder that holds <paramref name="slot"/> (the slot itself when it is a builder, as a list
    /// builder is; else the builder whose member it is), or one holding that builder, and so on, for which
    /// <paramref name="predicate"/> holds; null when none does (a top-level target has no owner).
    /// </summary>
    public static T GetOwner<T>(this IBuilderSlot slot, Func<T, bool> predicate) where T : BaseBuilder
    {
        var builder = slot switch
        {
            BaseBuilder own => own,
            IOwnedBuilderSlot member => member.OwnerBuilder,
            _ => null,
        };
        for (; builder != null; builder = builder.OwnerBuilder)
            if (builder is T owner && predicate(owner))
                return owner;
        return null;
    }
}

/// <summary>Adds comments, given as text, to the node a builder makes.</summary>
public static class CommentBuilderExtensions
{
    /// <summary>Comments put above the built node's first token: lines that together form one block comment of the language become that block comment, other texts line comments.</summary>
    public static void AddCommentsAbove(this BaseBuilder builder, LanguageServices services, params string[] comments)
        => builder.PendingAbove.AddRange(ToComments(services, comments));

    /// <summary>Comments put below the built node's last token (as <see cref="AddCommentsAbove"/>).</summary>
    public static void AddCommentsBelow(this BaseBuilder builder, LanguageServices services, params string[] comments)
        => builder.PendingBelow.AddRange(ToComments(services, comments));

    private static IEnumerable<IComment> ToComments(LanguageServices services, string[] comments)
    {
        if (comments == null || comments.Length == 0)
            yield break;
        var marks = services?.BlockCommentMarks ?? default;
        var (open, close) = marks.IsDefaultOrEmpty ? ("/*", "*/") : marks[0];
        var first = comments[0]?.TrimStart() ?? string.Empty;
        var last = comments[^1]?.TrimEnd() ?? string.Empty;
        if (first.StartsWith(open, StringComparison.Ordinal) && last.EndsWith(close, StringComparison.Ordinal))
        {
            yield return new BlockComment(string.Join(Environment.NewLine, comments));
            yield break;
        }
        foreach (var text in comments)
            yield return services != null ? LineComment.Emit(text, services) : new LineComment(text);
    }
}

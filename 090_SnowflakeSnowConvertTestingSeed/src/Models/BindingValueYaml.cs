namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Shapes a top-level binding entry may take in <c>dataset.yaml</c>.
/// </summary>
/// <remarks>
/// <see cref="Scalar"/> bindings are written as a plain string
/// (<c>ORDERID: thirdorderid</c>), while <see cref="Block"/> bindings support an
/// explicit block-style mapping (<c>EVENTLOG_ID: { source: ..., target: ... }</c>)
/// for the other cases.
/// </remarks>
internal enum BindingShape
{
    /// <summary>
    /// Plain scalar: "[table].[column]: [value]". 
    /// Example:
    /// <code>
    /// TYPE: customer
    /// </code>
    /// </summary>
    Scalar = 0,

    /// <summary>
    /// Explicit block-style mapping:
    /// <code>
    /// EVENTLOG_ID:
    ///   source: useractivityoutputid
    ///   target: useractivityoutputid
    /// </code>
    /// </summary>
    Block = 1,

    /// <summary>
    /// Block-style mapping with an <c>eval</c> key carrying a resolution recipe:
    /// <code>
    /// val_aN:
    ///   source:
    ///     eval: val_aN - 1
    ///   target: val_aN
    /// </code>
    /// The <see cref="BindingValueYaml.EvalExpression"/> property holds the
    /// recipe in its original human-readable form.
    /// </summary>
    Eval = 2
}

/// <summary>
/// Persisted form of a single RHS value in a top-level binding clause of
/// <c>dataset.yaml</c>.
/// </summary>
/// <remarks>
/// <para>
/// <see cref="ReplaceMeSentinel"/> is used as a placeholder for row-level dataset
/// bindings inside the block shape: it tells the runtime "this side was left
/// undeclared because it follows from the other row-level binding". It is a reserved string that
/// SHOULDN'T appear in real SQL columns or values.
/// </para>
/// </remarks>
internal sealed class BindingValueYaml
{
    /// <summary>
    /// Reserved sentinel marking a row-level binding side whose value the runtime
    /// will derive from the other side at apply time.
    /// </summary>
    public const string ReplaceMeSentinel = "__REPLACE_ME__";

    /// <summary>
    /// Left-hand side of the Binding List entry.
    /// </summary>
    public required string Source { get; init; }

    /// <summary>
    /// Right-hand side of the Binding List entry. 
    /// </summary>
    public required string Target { get; init; }

    /// <summary>The on-disk shape of the binding.</summary>
    public BindingShape Shape { get; init; } = BindingShape.Scalar;

    /// <summary>
    /// Populated only when <see cref="Shape"/> is <see cref="BindingShape.Eval"/>:
    /// the human-readable recipe source ("val_aN - 1") preserved verbatim from the
    /// original data entry.
    /// </summary>
    public string? EvalExpression { get; init; }

    /// <summary>
    /// <c>true</c> when the emitted form should be the
    /// <c>reuse: true</c> alias for the other side of the binding instead
    /// of an explicit <c>target</c> value.
    /// </summary>
    /// <remarks>
    /// Only meaningful on mapping-shaped entries. Scalar entries have nothing to reuse.
    /// </remarks>
    public bool ReuseTarget { get; init; }

    /// <summary>
    /// Creates a scalar entry whose source and target both carry <paramref name="value"/>.
    /// </summary>
    public static BindingValueYaml Scalar(string value) => new()
    {
        Source = value,
        Target = value,
        Shape = BindingShape.Scalar,
    };

    /// <summary>
    /// Creates an explicit block-style mapping for bindings that need both sides
    /// declared (e.g. EVENTLOG_ID). 
    /// </summary>
    public static BindingValueYaml Block(string source, string target) => new()
    {
        Source = source,
        Target = target,
        Shape = BindingShape.Block,
    };

    /// <summary>
    /// Creates an eval-shape entry: a block-style mapping whose
    /// <c>source</c> value is a recipe rather than a literal.
    /// <code>
    /// val_aN:
    ///   source:
    ///     eval: val_aN - 1
    ///   target: val_aN
    /// </code>
    /// </summary>
    public static BindingValueYaml Eval(string recipe) => new()
    {
        Source = ReplaceMeSentinel,
        Target = ReplaceMeSentinel,
        Shape = BindingShape.Eval,
        EvalExpression = recipe,
        ReuseTarget = true,
    };

    /// <summary>
    /// Returns <c>true</c> when this entry carries an actual user-declared value
    /// (i.e. anything other than the all-empty / all-sentinel form).
    /// </summary>
    public bool IsUserFilled() => Shape switch
    {
        BindingShape.Scalar => !string.IsNullOrEmpty(Source),
        BindingShape.Eval => true,
        _ => ReuseTarget
             || Source != ReplaceMeSentinel
             || Target != ReplaceMeSentinel,
    };
}

using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// A Script Task's <c>System.Net.WebClient</c> request, reduced to what a local double-serving
/// server can replay.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record HttpRequestState
{
    /// <summary>
    /// This constant has no Key, so it is not serialized. Any code comparing against "token"
    /// depends on this exact value.
    /// </summary>
    internal const string AuthToken = "token";

    /// <summary>The package the request has been recovered from.</summary>
    [Key(0)] public string? PackagePath { get; init; }

    /// <summary>The <c>refId</c> of the declaring task.</summary>
    [Key(1)] public string? TaskRefId { get; init; }

    /// <summary>The literal first operand of the request call (<c>WebClient.DownloadFile</c> or <c>OpenRead</c>).</summary>
    [Key(2)] public string? Method { get; init; }

    /// <summary>The scripted template URL. Absent when it is not a plain string literal.</summary>
    [Key(3)] public string? UrlTemplate { get; init; }

    /// <summary>A <c>Base URL</c> variable the request's address is composed from; absent for a whole-URL request.</summary>
    [Key(4)] public string? BaseUrlVariable { get; init; }

    /// <summary>The package parameter behind the <c>Base URL</c> variable.</summary>
    [Key(5)] public string? BaseUrlParameter { get; init; }

    /// <summary>A literal base URL.</summary>
    [Key(6)] public string? BaseUrl { get; init; }

    /// <summary>The request's query string, with each <c>{name}</c> holding that package parameter's value.</summary>
    [Key(7)] public IReadOnlyList<HttpParameterState>? Parameters { get; init; } = Array.Empty<HttpParameterState>();

    /// <summary>How the request is authenticated.</summary>
    [Key(8)] public string? AuthKind { get; init; }

    /// <summary>The literal authentication URL. Absent when it is not statically known.</summary>
    [Key(9)] public string? AuthUrl { get; init; }

    /// <summary>
    /// The scripted variable an authentication address comes from.
    /// </summary>
    [Key(10)] public string? AuthUrlVariable { get; init; }

    /// <summary>The package parameter <see cref="AuthUrlVariable"/> resolved to.</summary>
    [Key(11)] public string? AuthUrlParameter { get; init; }

    /// <summary>
    /// The literal file the response is written to. Absent when the write uses a variable
    /// (<see cref="Sink"/> records what the <c>.sql</c> does with the data instead).
    /// </summary>
    [Key(12)] public string? ResponseFile { get; init; }

    /// <summary>
    /// The combined file the response was repointed into, when there is one.
    /// </summary>
    [Key(14)] public string? CombinedInto { get; init; }

    /// <summary>
    /// What the extractor could not resolve.
    /// </summary>
    [Key(16)] public IReadOnlyList<string>? Issues { get; init; } = Array.Empty<string>();

    /// <summary>
    /// The table the downloaded data is declared as, as the model resolved it.
    /// </summary>
    [Key(17)] public string? ResponseTable { get; init; }

    /// <summary>
    /// What the <i>.sql</i> does with the downloaded data.
    /// </summary>
    /// <remarks>
    /// Independent of <see cref="ReadFile"/>: a request that fetches into a variable has no file to
    /// read, and the record is then what carries its inputs and its consequences.
    /// </remarks>
    [Key(18)] public HttpSinkState? Sink { get; init; }

    /// <summary>
    /// The file the downloaded data can be read from after it — the combined file when the request
    /// was repointed into one, otherwise the response file.
    /// </summary>
    [IgnoreMember]
    internal string? ReadFile => CombinedInto ?? ResponseFile;

    /// <summary>
    /// Whether the .sql consumes what <i>this</i> request brought down through its sink rather than a file.
    /// </summary>
    [IgnoreMember]
    internal bool AnswersIntoSink => Sink is not null && ReadFile is null;
}

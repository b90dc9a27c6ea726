// Written for this build: the interfaces that the part's classes implement and the first commit does
// not hold. Callers only test a model's kind through them (is IPbiEmbeddedQuery, IPbiConnectionModel
// and IPbiEntity parameters) or use the classes themselves, so they declare no members.
namespace Miberia.Snow.PowerBIRepointing;

/// <summary>A repointing model of a Power BI connection (entity or embedded query).</summary>
public interface IPbiConnectionModel { }

/// <summary>A repointing model of a Power BI entity (database, schema, table).</summary>
public interface IPbiEntity { }

/// <summary>A repointing model of a Power BI embedded native query.</summary>
public interface IPbiEmbeddedQuery { }

/// <summary>A reader of the M-language patterns of a connector's embedded queries.</summary>
public interface IPbiEmbeddedQueryPatternReader { }

/// <summary>A reader of M-language connector calls.</summary>
public interface IMLanguageReader { }

/// <summary>A step on the report file (decompressing or compressing the package).</summary>
public interface IRepointingFileHandler { }

/// <summary>The column mapping of repointed entities.</summary>
public interface IColumnMappingService { }

/// <summary>The extractor of embedded queries from the report model.</summary>
public interface IEmbeddedQueryExtractor { }

/// <summary>The writer of extracted embedded queries.</summary>
public interface IEmbeddedQueryWriter { }

/// <summary>The writer of repointed connector patterns.</summary>
public interface IPbiConnectorPatternWriter { }

/// <summary>The detection of views among repointed entities.</summary>
public interface IViewDetectionService { }

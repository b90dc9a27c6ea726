/*
 * Defines integer token kinds for keywords added on top of an inherited set of token kinds, plus
 * two identifier kinds. The keyword kinds form a consecutive block that starts where the base
 * class's block ends. The identifier kinds are placed just past the base class's separate `Extent`
 * value. Every value is computed once, during static initialization, from the base class's
 * published counters. Any type extending this one can chain from the `NEXT_TOKEN_KIND` and
 * `Extent` that this class re-declares, which hide the inherited ones.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
namespace Miberia.RS.Sql.Parser {
/// <summary>
/// Inheriting gives code that holds this type access to every base kind as well as the new ones.
/// The same-named static fields here hide the base counters, so `Tokens.NEXT_TOKEN_KIND` resolves
/// to this class's value.
/// </summary>
public class Tokens : Miberia.Pg.Sql.Parser.Tokens {
#pragma warning disable 1591
	/// <summary>
	/// Carries no state; all content is static.
	/// </summary>
	public Tokens() {}
	
	/// <summary>
	/// Starting at the base class's next free kind keeps these keywords from colliding with any
	/// inherited kind. Reading the base field also forces the base type's static initializer to run
	/// first.
	/// </summary>
	public static readonly int _ACCOUNT = Miberia.Pg.Sql.Parser.Tokens.NEXT_TOKEN_KIND;
	/// <summary>
	/// Static initializers run in textual order, so each field must stay below the one it
	/// increments. If a field referred to one declared later, it would read that field's default
	/// value of 0.
	/// </summary>
	public static readonly int _ADDQUOTES = 1+_ACCOUNT;
	public static readonly int _ADX = 1+_ADDQUOTES;
	public static readonly int _ALLOWOVERWRITE = 1+_ADX;
	public static readonly int _APPROXIMATE = 1+_ALLOWOVERWRITE;
	public static readonly int _ARN = 1+_APPROXIMATE;
	public static readonly int _ASSUMEROLE = 1+_ARN;
	public static readonly int _AUTO = 1+_ASSUMEROLE;
	public static readonly int _AZ64 = 1+_AUTO;
	public static readonly int _BINDING = 1+_AZ64;
	public static readonly int _BYTEDICT = 1+_BINDING;
	public static readonly int _BZIP2 = 1+_BYTEDICT;
	public static readonly int _CANCEL = 1+_BZIP2;
	public static readonly int _CASE_INSENSITIVE = 1+_CANCEL;
	public static readonly int _CASE_SENSITIVE = 1+_CASE_INSENSITIVE;
	public static readonly int _CLEANPATH = 1+_CASE_SENSITIVE;
	public static readonly int _COMPOUND = 1+_CLEANPATH;
	public static readonly int _CONJUNCTION = 1+_COMPOUND;
	public static readonly int _CONTINUE_HANDLER = 1+_CONJUNCTION;
	public static readonly int _DATASHARE = 1+_CONTINUE_HANDLER;
	public static readonly int _DATASHARES = 1+_DATASHARE;
	public static readonly int _DEFLATE = 1+_DATASHARES;
	public static readonly int _DELIMITED = 1+_DEFLATE;
	public static readonly int _DELTA32K = 1+_DELIMITED;
	public static readonly int _DISTKEY = 1+_DELTA32K;
	public static readonly int _DISTSTYLE = 1+_DISTKEY;
	public static readonly int _ENCODE = 1+_DISTSTYLE;
	public static readonly int _EVEN = 1+_ENCODE;
	public static readonly int _EXIT_HANDLER = 1+_EVEN;
	public static readonly int _EXPLAIN = 1+_EXIT_HANDLER;
	public static readonly int _EXPLICIT = 1+_EXPLAIN;
	public static readonly int _EXTERNALID = 1+_EXPLICIT;
	public static readonly int _FIXEDWIDTH = 1+_EXTERNALID;
	/// <summary>
	/// The chain is strictly sequential, so inserting or removing an entry renumbers every kind
	/// after it.
	/// </summary>
	public static readonly int _GB = 1+_FIXEDWIDTH;
	public static readonly int _HLLSKETCH = 1+_GB;
	public static readonly int _IAM_ROLE = 1+_HLLSKETCH;
	public static readonly int _INCLUDENEW = 1+_IAM_ROLE;
	public static readonly int _INPUTFORMAT = 1+_INCLUDENEW;
	public static readonly int _INTERLEAVED = 1+_INPUTFORMAT;
	public static readonly int _KB = 1+_INTERLEAVED;
	public static readonly int _LAMBDA = 1+_KB;
	public static readonly int _LINES = 1+_LAMBDA;
	public static readonly int _LZO = 1+_LINES;
	public static readonly int _LZOP = 1+_LZO;
	public static readonly int _MANAGEDBY = 1+_LZOP;
	public static readonly int _MASKING = 1+_MANAGEDBY;
	public static readonly int _MAX_BATCH_ROWS = 1+_MASKING;
	public static readonly int _MAX_BATCH_SIZE = 1+_MAX_BATCH_ROWS;
	public static readonly int _MAXFILESIZE = 1+_MAX_BATCH_SIZE;
	public static readonly int _MB = 1+_MAXFILESIZE;
	public static readonly int _MODEL = 1+_MB;
	public static readonly int _MOSTLY8 = 1+_MODEL;
	public static readonly int _MOSTLY16 = 1+_MOSTLY8;
	public static readonly int _MOSTLY32 = 1+_MOSTLY16;
	public static readonly int _NAMESPACE = 1+_MOSTLY32;
	public static readonly int _NONATOMIC = 1+_NAMESPACE;
	public static readonly int _OFFLINE = 1+_NONATOMIC;
	public static readonly int _OBJECT_TRANSFORM = 1+_OFFLINE;
	public static readonly int _OUTPUTFORMAT = 1+_OBJECT_TRANSFORM;
	public static readonly int _PARTITIONED = 1+_OUTPUTFORMAT;
	public static readonly int _PERMISSIONS = 1+_PARTITIONED;
	public static readonly int _PREDICATE = 1+_PERMISSIONS;
	public static readonly int _PROPERTIES = 1+_PREDICATE;
	public static readonly int _PROVIDER = 1+_PROPERTIES;
	public static readonly int _PUBLICACCESSIBLE = 1+_PROVIDER;
	public static readonly int _QUOTA = 1+_PUBLICACCESSIBLE;
	public static readonly int _RAW = 1+_QUOTA;
	public static readonly int _RCFILE = 1+_RAW;
	public static readonly int _REGION = 1+_RCFILE;
	public static readonly int _RETRY_TIMEOUT = 1+_REGION;
	public static readonly int _RLS = 1+_RETRY_TIMEOUT;
	public static readonly int _ROWGROUPSIZE = 1+_RLS;
	public static readonly int _RUNLENGTH = 1+_ROWGROUPSIZE;
	public static readonly int _SAGEMAKER = 1+_RUNLENGTH;
	public static readonly int _SEQUENCEFILE = 1+_SAGEMAKER;
	public static readonly int _SERDE = 1+_SEQUENCEFILE;
	public static readonly int _SERDEPROPERTIES = 1+_SERDE;
	public static readonly int _SNAPSHOT = 1+_SERDEPROPERTIES;
	public static readonly int _SORTKEY = 1+_SNAPSHOT;
	public static readonly int _SUPER = 1+_SORTKEY;
	public static readonly int _SYSDATE = 1+_SUPER;
	public static readonly int _SYSLOG = 1+_SYSDATE;
	public static readonly int _TB = 1+_SYSLOG;
	public static readonly int _TERMINATED = 1+_TB;
	public static readonly int _TEXT255 = 1+_TERMINATED;
	public static readonly int _TEXT32K = 1+_TEXT255;
	public static readonly int _TEXTFILE = 1+_TEXT32K;
	public static readonly int _TIMEOUT = 1+_TEXTFILE;
	public static readonly int _TOP = 1+_TIMEOUT;
	public static readonly int _UNLOAD = 1+_TOP;
	public static readonly int _UNRESTRICTED = 1+_UNLOAD;
	public static readonly int _VIA = 1+_UNRESTRICTED;
	public static readonly int _WALLET = 1+_VIA;
	public static readonly int _YES = 1+_WALLET;
	public static readonly int _ZSTD = 1+_YES;
	public static readonly int NEXT_TOKEN_KIND = 1+_ZSTD;

	/// <summary>
	/// This counter is separate from the keyword block and starts just past the base class's
	/// `Extent`. For a base `Extent` of 10, this kind is 11.
	/// </summary>
	public static readonly int _NUMBERSIGNIDENT = 1+Miberia.Pg.Sql.Parser.Tokens.Extent;
	/// <summary>
	/// Adds two to the base `Extent`, giving 12 in the same example.
	/// </summary>
	public static readonly int _DOLLARBRACEIDENTIFIER = 1+Miberia.Pg.Sql.Parser.Tokens.Extent+1;
	/// <summary>
	/// Has the same value as `_DOLLARBRACEIDENTIFIER`, 12 in the example, rather than one past it.
	/// A subclass continuing the identifier kinds must account for that.
	/// </summary>
	public static readonly int Extent = 1+Miberia.Pg.Sql.Parser.Tokens.Extent+1;

#pragma warning restore 1591
}
}

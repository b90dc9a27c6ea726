namespace Miberia.Snow.Common;

/// <summary>
/// Priorities are ordered by value; each step is ten times the previous one, so levels compare
/// numerically.
/// </summary>
public enum PriorityLevel
{
    Lowest = -1000,
    VeryLow = -100,
    Low = -10,
    Medium = 0,
    High = 10,
    VeryHigh = 100,
    MoreThanVeryHigh = 1000,
    OverrideAll = 10000,
    // The T-SQL converter (099) names the highest ordinary step Highest and the middle one Normal/Default.
    Highest = MoreThanVeryHigh,
    Normal = Medium,
    Default = Medium,
    // The DB2 converter (089) names its steps from Normal: Lower/Level10/HigherThanNormal, one step
    // above Normal (BeforeNormal) and one below High (HigherBut1); higher runs first.
    Lower = Low,
    Level10 = High,
    HigherThanNormal = High,
    HigherBut1 = High - 1,
    BeforeNormal = Medium + 1,
    // The T-SQL replacers (099) name the steps under many other names: aliases of the step each name
    // says (the numbered ones of their number, above Medium and below High), higher runs first.
    P10000 = OverrideAll, ClauseFunctionSelectSetCase10000 = OverrideAll, Override = OverrideAll,
    InnerMostOverride = OverrideAll,
    Maximum = MoreThanVeryHigh, Max = MoreThanVeryHigh, MaximumPriority = MoreThanVeryHigh, Top =
    MoreThanVeryHigh, TopPriority = MoreThanVeryHigh, HIGHEST = MoreThanVeryHigh, HIGHEST_PRIORITY =
    MoreThanVeryHigh, HighestPriority = MoreThanVeryHigh, First = MoreThanVeryHigh, Absolute =
    MoreThanVeryHigh, UltraHigh = MoreThanVeryHigh, ExtremeHigh = MoreThanVeryHigh, SuperHigh =
    MoreThanVeryHigh, Critical = MoreThanVeryHigh, CRITICAL = MoreThanVeryHigh, CriticalPriority =
    MoreThanVeryHigh, NewElementMaxPriority = MoreThanVeryHigh, NewElementTopPriority = MoreThanVeryHigh,
    PriorityLevel1000 = MoreThanVeryHigh, Function1000 = MoreThanVeryHigh, Primary = MoreThanVeryHigh,
    RootLevel = MoreThanVeryHigh, TopLevelStatement = MoreThanVeryHigh, PreAny = MoreThanVeryHigh,
    VERY_HIGH = VeryHigh, QUITE_HIGH = VeryHigh, PriorityLevel100 = VeryHigh, Function100 = VeryHigh,
    PriorityStatement100 = VeryHigh, Important = VeryHigh, Strong = VeryHigh, Highly = VeryHigh, Second =
    VeryHigh,
    HIGH = High, HighPriority = High, High3 = High, HighSpecific = High, Higher = High, AboveNormal = High,
    Upper = High, P10 = High, Priority10 = High, PriorityLevel10 = High, _10 = High, level10 = High, Specific
    = High, MostSpecific = High, SyntaxSpecific = High, Special = High, Custom = High, TransactSqlCustom =
    High, InnerMost = High, HRG = High,
    N0 = Medium, STANDARD = Medium, Regular = Medium, Relevant = Medium, Base = Medium, New = Medium,
    Normalize = Medium, Object = Medium, ObjectDefinition = Medium, ObjectId = Medium, Options = Medium,
    Action = Medium, Target = Medium, Transformation = Medium, SemanticTransform = Medium, SimpleReplace =
    Medium, REPLACE = Medium, DataTypeReplacer = Medium, BinaryDatatype = Medium, FunctionFix = Medium,
    FUNCTION_CALLS = Medium, TRIGGER = Medium, LOAD = Medium, TSQL_CTE_SCOPE = Medium, TSQL_WITH_QUERY =
    Medium, TSqlInsertIntoExecuteStatement = Medium, TableDecorations = Medium, ScriptScope = Medium,
    SequenceFlavoredForEach = Medium, ParentColumnSubstitution = Medium, PositionHelpersPriority = Medium,
    ReplaceHelperPriority = Medium, ChildContextAutoAliasing = Medium, ContextRequired = Medium,
    QuotedIdentifierPreprocess = Medium, Commented = Medium, AlreadyCorrect = Medium, NoSchema = Medium,
    PandoraLevel = Medium, DuringBooster = Medium, UDFRefactorPriority = Medium, C = Medium,
    LOW = Low, LowPriority = Low, LevelMinus10 = Low, SemiFinal = Low,
    // Last is the last ordinary step, just above Lowest, so a "last" replacer still runs before a dialect's
    // catch-all at Lowest for the same node.
    Last = Lowest + 1, Minimum = Lowest, Post = Lowest, PostProcess = Lowest, FinalActions = Lowest, Obsolete =
    Lowest,
    Level1 = Medium + 1, Level2 = Medium + 2, Medium2 = Medium + 2, P3 = Medium + 3, L3 = Medium + 3, ELevel3
    = Medium + 3, Level_3 = Medium + 3, P5 = Medium + 5, Level6 = Medium + 6, Priority_6 = Medium + 6, Level8
    = Medium + 8,
    // The Teradata converter (032) names the steps in its own words: aliases of the step each name says.
    SC_MED = Medium, DEFAULT = Medium, NORMAL = Medium, Avg = Medium, Cero = Medium, LevelZero = Medium,
    SC_HIGH = High, LevelTen = High, Priority_10 = High, TEN_PLUS = High, HighestLevel = MoreThanVeryHigh,
    VeryHighest = MoreThanVeryHigh, LowFewStatements = Low, TEN_LESS = Low, BelowNormal = Low, Verylow = VeryLow,
    LOWEST = Lowest, SeventhPriority = Medium + 7,
    Immediate = MoreThanVeryHigh, Maximum_Level = MoreThanVeryHigh, Primary1 = MoreThanVeryHigh, AbortTraversal =
    MoreThanVeryHigh, AssessmentLevel_10 = High, Tenth = High, TypeSpecific = High, Specialized = High, Early = High,
    HigherPlus = High + 1, PriorityMediumHigh = Medium + 5, RunBeforeNormal = Medium + 1, PreAddNewDefinesTranslation
    = Medium + 1, LOOP = Medium, LOCK = Medium, MERGE_STAT = Medium, MINUS = Medium, MINUS_ALL = Medium,
    MACRO_ARGUMENT = Medium, CASE_NODE = Medium, OptionalQueryConcern = Medium, GetCompilationError = Medium, Red =
    Medium, U = Medium, _NotSpecified = Medium, Usual = Medium, Technology = Medium, SchemaSwap = Medium, Planned =
    Medium, Adjust = Medium, taskBTeq = Medium, WORKAROUND = Medium, ReplaceWithAdditionalElements = Medium,
    EXTERNAL_NOT_FOUND = Medium, HandleDecorations = Medium, BaseDdlPreProcessPriority = Medium, Context = Medium,
    SimpleRename = Medium, EmitStatements = Medium, GenericConstruct = Low, TDTTT0_Very_Low = VeryLow,
    // The Oracle (186), Sybase (036), T-SQL (099) and ETL (023) converters' other names: the step each name says.
    MiddlePriority = Medium, Plus3 = Medium + 3, HigherThanSC = High, InnerStructure = High, P100 = VeryHigh,
    EtlDerivedConfigurator = High, MergeStat = High,
}

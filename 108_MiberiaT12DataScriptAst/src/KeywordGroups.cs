/*
 * Groups members of the Keyword enum into small enums, one per set of alternative words. Each
 * member is given the integer value of the Keyword member it names, so a group value casts to
 * Keyword and back with no lookup: (Keyword)ExecOrExecute.Exec equals Keyword.Exec. One Keyword
 * can sit in several groups, as Update does in four, and casting from one group to another through
 * int keeps the same keyword. default(T) of any group is 0, which names a member only if one of
 * its Keyword members is 0.
 */
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Full and short spellings are separate members, so a test for Update alone misses a source
    /// written Upd unless Keyword gives both the same number.
    /// </summary>
    public enum ActionsKeywords
    {
        Update = (int)Keyword.Update,
        Upd = (int)Keyword.Upd,
        Insert = (int)Keyword.Insert,
        Ins = (int)Keyword.Ins,
        Delete = (int)Keyword.Delete,
        Del = (int)Keyword.Del,
        Upsert = (int)Keyword.Upsert,
        Ups = (int)Keyword.Ups,
    }

    /// <summary>
    /// None here carries whatever number Keyword.None holds; TrimSetRecordKeyword.None maps to the
    /// same keyword.
    /// </summary>
    public enum AmpCheckKeywords
    {
        None = (int)Keyword.None,
        Apply = (int)Keyword.Apply,
        All = (int)Keyword.All,
    }

    public enum AttrOrAttributes
    {
        Attr = (int)Keyword.Attr,
        Attributes = (int)Keyword.Attributes,
    }

    public enum CharacterOrChar
    {
        Char = (int)Keyword.Char,
        Character = (int)Keyword.Character,
    }

    public enum ConsumerOrProducer
    {
        Consumer = (int)Keyword.Consumer,
        Producer = (int)Keyword.Producer,
    }

    public enum DateFormKeyword
    {
        IntegerDate = (int)Keyword.IntegerDate,
        Ansidate = (int)Keyword.Ansidate,
    }

    public enum DefineKeywords
    {
        Def = (int)Keyword.Def,
        Define = (int)Keyword.Define,
    }

    public enum EnvironmentOrEnvKeyword
    {
        Env = (int)Keyword.Env,
        Environment = (int)Keyword.Environment,
    }

    public enum ExecOrExecute
    {
        Exec = (int)Keyword.Exec,
        Execute = (int)Keyword.Execute,
    }

    /// <summary>
    /// Three spellings per group, with the same shape as MsgKeywords.
    /// </summary>
    public enum ExitKeywords
    {
        Exit = (int)Keyword.Exit,
        Exit64 = (int)Keyword.Exit64,
        Exiteon = (int)Keyword.Exiteon,
    }

    public enum FileDDnameKeywords
    {
        File = (int)Keyword.File,
        /// <summary>
        /// The member is named DDname, while the keyword it maps to is Keyword.DDName, so ToString
        /// and Enum.Parse see different spellings even though the numbers match.
        /// </summary>
        DDname = (int)Keyword.DDName,
    }

    public enum ForThru
    {
        For = (int)Keyword.For,
        Thru = (int)Keyword.Thru,
    }

    /// <summary>
    /// Binary, Text and Vartext carry the same numbers as in SetRecordKeyword, so those three cast
    /// between the groups unchanged, while FastLoad and Auto have no counterpart there.
    /// </summary>
    public enum FormatValuesKeywords
    {
        FastLoad = (int)Keyword.FastLoad,
        Binary = (int)Keyword.Binary,
        Text = (int)Keyword.Text,
        Unformat = (int)Keyword.Unformat,
        Vartext = (int)Keyword.Vartext,
        Auto = (int)Keyword.Auto,
    }

    public enum FreeHold
    {
        Free = (int)Keyword.Free,
        Hold = (int)Keyword.Hold,
    }

    public enum HeadingOrHeadKeywords
    {
        Heading = (int)Keyword.Heading,
        Head = (int)Keyword.Head,
    }

    public enum HighOrMediumKeywords
    {
        High = (int)Keyword.High,
        Medium = (int)Keyword.Medium,
    }

    public enum InsertUpdate
    {
        Insert = (int)Keyword.Insert,
        Update = (int)Keyword.Update,
    }

    public enum LeadingOrTrailingKeyword
    {
        Leading = (int)Keyword.Leading,
        Trailing = (int)Keyword.Trailing,
    }

    /// <summary>
    /// Adds Both to the pair in LeadingOrTrailingKeyword; TrimSetRecordKeyword adds None on top of
    /// these three.
    /// </summary>
    public enum LeadingTrailingBoth
    {
        Leading = (int)Keyword.Leading,
        Trailing = (int)Keyword.Trailing,
        Both = (int)Keyword.Both,
    }

    public enum LogOffOrQuitKeyword
    {
        LogOff = (int)Keyword.LogOff,
        Quit = (int)Keyword.Quit,
    }

    public enum MarkIgnore
    {
        Mark = (int)Keyword.Mark,
        Ignore = (int)Keyword.Ignore,
    }

    public enum MissingExtra
    {
        Missing = (int)Keyword.Missing,
        Extra = (int)Keyword.Extra,
    }

    public enum MsgKeywords
    {
        Msg = (int)Keyword.Msg,
        Msg64 = (int)Keyword.Msg64,
        Msgeon = (int)Keyword.Msgeon,
    }

    /// <summary>
    /// Medium and High match the values in HighOrMediumKeywords.
    /// </summary>
    public enum NotifyKeywords
    {
        Low = (int)Keyword.Low,
        Medium = (int)Keyword.Medium,
        High = (int)Keyword.High,
        Ultra = (int)Keyword.Ultra,
    }

    public enum NullsOrBlanksKeyword
    {
        Nulls = (int)Keyword.Nulls,
        Blanks = (int)Keyword.Blanks,
    }

    public enum OnOffKeywords
    {
        On = (int)Keyword.On,
        Off = (int)Keyword.Off,
    }

    /// <summary>
    /// Update here is the same Keyword value as ActionsKeywords.Update, so the number alone cannot
    /// tell an operator type from an action.
    /// </summary>
    public enum OperatorTypes
    {
        Export = (int)Keyword.Export,
        Inserter = (int)Keyword.Inserter,
        Load = (int)Keyword.Load,
        ODBC = (int)Keyword.ODBC,
        SchemaMapper = (int)Keyword.SchemaMapper,
        Selector = (int)Keyword.Selector,
        Stream = (int)Keyword.Stream,
        Update = (int)Keyword.Update,
    }

    public enum OptionalYes
    {
        Optional = (int)Keyword.Optional,
        Yes = (int)Keyword.Yes,
    }

    public enum OutDirOrSSystemKeywords
    {
        /// <summary>
        /// The member names differ from Keyword.Out_dir and Keyword.S_system, so parsing a Keyword
        /// name into this enum fails while an int cast works.
        /// </summary>
        OutDir = (int)Keyword.Out_dir,
        SSystem = (int)Keyword.S_system,
    }

    /// <summary>
    /// Optional and Yes share values with OptionalYes, with No added.
    /// </summary>
    public enum QuoteSetRecordKeyword
    {
        No = (int)Keyword.No,
        Optional = (int)Keyword.Optional,
        Yes = (int)Keyword.Yes,
    }

    public enum SetRecordKeyword
    {
        Formatted = (int)Keyword.Formatted,
        Unformatted = (int)Keyword.Unformatted,
        Binary = (int)Keyword.Binary,
        Text = (int)Keyword.Text,
        Vartext = (int)Keyword.Vartext,
    }

    public enum ShowVersionKeywords
    {
        Version = (int)Keyword.Version,
        Versions = (int)Keyword.Versions,
    }

    public enum TrimSetRecordKeyword
    {
        None = (int)Keyword.None,
        Leading = (int)Keyword.Leading,
        Trailing = (int)Keyword.Trailing,
        Both = (int)Keyword.Both,
    }

    public enum UpdateDelete
    {
        Update = (int)Keyword.Update,
        Delete = (int)Keyword.Delete,
    }

    public enum VarOrVariableKeyword
    {
        Var = (int)Keyword.Var,
        Variable = (int)Keyword.Variable,
    }
}

#pragma warning disable RSEXPERIMENTAL002 // This is to support internal NuGets while using .NET preview versions; it can be reused in other projects
#nullable disable

using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using static Snowflake.CodeModeling.Spark.Sql.AST.SparkTaggedConstants;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST {
    /// <summary>
    /// Operator specifies the types of operators allowed in SQL syntax.
    /// </summary>
    public enum Operator {
        /// <summary>
        /// DOUBLEEQUAL nomad literal: ==
        /// </summary>
        DOUBLEEQUAL = 76,

        /// <summary>
        /// IS nomad literal: IS
        /// </summary>
        IS = 77,

        /// <summary>
        /// PERC nomad literal: %
        /// </summary>
        PERC = 78,

        /// <summary>
        /// RLIKE nomad literal: RLIKE
        /// </summary>
        RLIKE = 79,

        /// <summary>
        /// TRIPLEEQUAL nomad literal: ===
        /// </summary>
        TRIPLEEQUAL = 80,

        /// <summary>
        /// IntegerDivision regular expression: [/_]
        /// </summary>
        IntegerDivision = 81,

        /// <summary>
        /// Last element's index.
        /// </summary>
        LAST = 82,

    }

    /// <summary>
    /// Keyword specifies the types of keywords allowed in SQL syntax.
    /// </summary>
    public enum Keyword {
        /// <summary>
        /// AFTER nomad literal: AFTER
        /// </summary>
        After = 0,

        /// <summary>
        /// ALTER nomad literal: ALTER
        /// </summary>
        Alter = 1,

        /// <summary>
        /// BYTE spark token: BYTE
        /// </summary>
        Byte = 600,

        /// <summary>
        /// CHANGE spark token: CHANGE
        /// </summary>
        Change = 601,

        /// <summary>
        /// DBPROPERTIES spark token: DBPROPERTIES
        /// </summary>
        DbProperties = 602,

        /// <summary>
        /// DEEP spark token: DEEP
        /// </summary>
        Deep = 603,

        /// <summary>
        /// DOUBLE nomad literal: DOUBLE
        /// </summary>
        Double = 159,

        /// <summary>
        /// DROP spark token: DROP
        /// </summary>
        Drop = 604,

        /// <summary>
        /// EXTENDED spark token: EXTENDED
        /// </summary>
        Extended = 605,

        /// <summary>
        /// FIRST spark token: FIRST
        /// </summary>
        First = 606,

        /// <summary>
        /// FUNCTIONS spark token: FUNCTIONS
        /// </summary>
        Functions = 607,

        /// <summary>
        /// IDENTITY spark token: IDENTITY
        /// </summary>
        Identity = 608,

        /// <summary>
        /// IMAGE spark token: IMAGE
        /// </summary>
        Image = 609,

        /// <summary>
        /// LONG spark token: LONG
        /// </summary>
        Long = 290,

        /// <summary>
        /// MASK spark token: MASK
        /// </summary>
        Mask = 610,

        /// <summary>
        /// NOSCAN spark token: NOSCAN
        /// </summary>
        Noscan = 611,

        /// <summary>
        /// OPTIMIZE spark token: OPTIMIZE
        /// </summary>
        Optimize = 612,

        /// <summary>
        /// OPTIONS spark token: OPTIONS
        /// </summary>
        Options = 613,

        /// <summary>
        /// RECOVER spark token: RECOVER
        /// </summary>
        Recover = 614,

        /// <summary>
        /// REMOVE spark token: REMOVE
        /// </summary>
        Remove = 615,

        /// <summary>
        /// SEMI spark token: SEMI
        /// </summary>
        Semi = 616,

        /// <summary>
        /// SERDE spark token: SERDE
        /// </summary>
        Serde = 617,

        /// <summary>
        /// SERDEPROPERTIES spark token: SERDEPROPERTIES
        /// </summary>
        Serdeproperties = 618,

        /// <summary>
        /// SHALLOW spark token: SHALLOW
        /// </summary>
        Shallow = 619,

        /// <summary>
        /// SHORT spark token: SHORT
        /// </summary>
        Short = 620,

        /// <summary>
        /// SRING spark token: STRING
        /// </summary>
        String = 502,

        /// <summary>
        /// SYNC spark token: SYNC
        /// </summary>
        Sync = 621,

        /// <summary>
        /// TABLES spark token: TABLES
        /// </summary>
        Tables = 622,

        /// <summary>
        /// TAGS spark token: TAGS
        /// </summary>
        Tags = 623,

        /// <summary>
        /// TBLPROPERTIES spark token: TBLPROPERTIES
        /// </summary>
        Tblproperties = 519,

        /// <summary>
        /// TIMESERIES spark token: TIMESERIES
        /// </summary>
        Timeseries = 624,

        /// <summary>
        /// USE spark token: USE
        /// </summary>
        Use = 625,

        /// <summary>
        /// VIEWS spark token: VIEWS
        /// </summary>
        Views = 626,

        /// <summary>
        /// WIDGET spark token: WIDGET
        /// </summary>
        Widget = 627,

        /// <summary>
        /// ZORDER spark token: ZORDER
        /// </summary>
        ZOrder = 628,

        /// <summary>
        /// Last element's index.
        /// </summary>
        LAST = 629,

    }

    /// <summary>
    /// Punctuator specifies the types of punctuators allowed in SQL syntax.
    /// </summary>
    public enum Punctuator {
        /// <summary>
        /// DOUBLELBRACES nomad literal: {{
        /// </summary>
        DoubleLBraces = 27,

        /// <summary>
        /// DOUBLERBRACES nomad literal: }}
        /// </summary>
        DoubleRBraces = 28,

        /// <summary>
        /// Last element's index.
        /// </summary>
        LAST = 29,

    }

    /// <summary>
    /// BinaryOperator specifies the types of binary operators allowed in SQL syntax.
    /// </summary>
    public enum BinaryOperator {
        /// <summary>
        /// DOUBLEEQUAL nomad literal: ==
        /// </summary>
        DoubleEqual = 76,

        /// <summary>
        /// IS nomad literal: IS
        /// </summary>
        Is = 77,

        /// <summary>
        /// PERC nomad literal: %
        /// </summary>
        Perc = 78,

        /// <summary>
        /// RLIKE nomad literal: RLIKE
        /// </summary>
        RLike = 79,

        /// <summary>
        /// TRIPLEEQUAL nomad literal: ===
        /// </summary>
        TripleEqual = 80,

        // Added: the kinds 221's SparkParser and SparkKeywordMapper name (REGEXP, an operator of unknown
        // spelling, DESCRIBE) but that the enum did not hold; the token's own text is what gets printed.
        regexp = 81,
        unknone = 82,
        DESCRIBE = 83,
    }

    /// <summary>
    /// SparkAlterChangeKeywords specifies the types of alter change keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkAlterChangeKeywords {
        /// <summary>
        /// ALTER spark token: ALTER
        /// </summary>
        Alter = 1,

        /// <summary>
        /// CHANGE spark token: CHANGE
        /// </summary>
        Change = 601,

    }

    /// <summary>
    /// SparkDatabaseSchemaKeywords specifies the types of database schema keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkDatabaseSchemaKeywords {
        /// <summary>
        /// DATABASE spark token: DATABASE
        /// </summary>
        Database = 127,

        /// <summary>
        /// SCHEMA spark token: SCHEMA
        /// </summary>
        Schema = 463,

    }

    /// <summary>
    /// SparkDescribeKeywords specifies the types of descripe keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkDescribeKeywords {
        /// <summary>
        /// DESC spark token: DESC
        /// </summary>
        Desc = 147,

        /// <summary>
        /// DESCRIBE spark token: DESCRIBE
        /// </summary>
        Describe = 148,

    }

    /// <summary>
    /// SparkFunctionKindKeywords specifies the types of function kind keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkFunctionKindKeywords {
        /// <summary>
        /// USER spark token: USER
        /// </summary>
        User = 568,

        /// <summary>
        /// SYSTEM spark token: SYSTEM
        /// </summary>
        System = 512,

        /// <summary>
        /// ALL spark token: ALL
        /// </summary>
        All = 8,

    }

    /// <summary>
    /// Overwrite or Into specifies the types of overwrite into keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkOverwriteIntoKeywords {
        /// <summary>
        /// OVERWRITE spark token: OVERWRITE
        /// </summary>
        Overwrite = 383,

        /// <summary>
        /// INTO spark token: INTO
        /// </summary>
        Into = 256,

    }

    /// <summary>
    /// SparkSetDropKeywords specifies the types of set drop keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkSetDropKeywords {
        /// <summary>
        /// DROP spark token: DROP
        /// </summary>
        Drop = 604,

        /// <summary>
        /// SET spark token: SET
        /// </summary>
        Set = 479,

    }

    /// <summary>
    /// SparkShallowDeepKeywords specifies the types of shallow deep keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkShallowDeepKeywords {
        /// <summary>
        /// SHALLOW spark token: SHALLOW
        /// </summary>
        Shallow = 619,

        /// <summary>
        /// DEEP spark token: DEEP
        /// </summary>
        Deep = 603,

    }

    /// <summary>
    /// SparkTablesViewsKeywords specifies the types of tables views keywords allowed in SQL syntax.
    /// </summary>
    public enum SparkTablesViewsKeywords {
        /// <summary>
        /// TABLES spark token: TABLES
        /// </summary>
        Tables = 622,

        /// <summary>
        /// VIEWS spark token: VIEWS
        /// </summary>
        Views = 626,

    }

    /// <summary>
    /// SparkType specifies the types of spark types allowed in SQL syntax.
    /// </summary>
    public enum SparkType {
        /// <summary>
        /// BYTE spark token: BYTE
        /// </summary>
        Byte = 600,

        /// <summary>
        /// LONG spark token: LONG
        /// </summary>
        Long = 290,

        /// <summary>
        /// DOUBLE nomad literal: DOUBLE
        /// </summary>
        Double = 159,

        /// <summary>
        /// SHORT spark token: SHORT
        /// </summary>
        Short = 620,

        /// <summary>
        /// SRING spark token: STRING
        /// </summary>
        String = 502,

    }

    /// <summary>
    /// SparkTypeAlias specifies the types of spark type aliases allowed in SQL syntax.
    /// </summary>
    public enum SparkTypeAlias {
        // Added: the "not a Spark alias" kind 221's SparkParser.ToSqlTypeAlias compares with.
        Undefined = 0,

        /// <summary>
        /// FIRST nomad literal: FIRST
        /// </summary>
        FIRST = 216,

        /// <summary>
        /// BYTE spark token: BYTE
        /// </summary>
        Byte = 600,

        /// <summary>
        /// LONG spark token: LONG
        /// </summary>
        Long = 290,

        /// <summary>
        /// DOUBLE nomad literal: DOUBLE
        /// </summary>
        Double = 159,

        /// <summary>
        /// SHORT spark token: SHORT
        /// </summary>
        Short = 620,

        /// <summary>
        /// SRING spark token: STRING
        /// </summary>
        String = 502,

    }

}

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    // <alterDatabaseFileSpec> ::= "("
    //   "NAME" "=" ( <name_id> | <comp_name_id> ) 
    //   [ "," "NEWNAME" "=" <key_id_id_comp> ]
    //   [ "," "FILENAME" "=" <file_name> ]
    //   [ "," "SIZE" "=" <size_value> KB | MB | GB | TB ]
    //   [ "," "MAXSIZE" = <max_size> KB | MB | GB | TB | UNLIMITED ]
    //   [ "," "FILEGROWTH" = <max_growth> KB | MB | GB | TB | % ]
    // ")"
    public partial class TSqlDatabaseFileSpec
    {
        /// <summary>
        /// The order of AddSpecial calls follows the grammar above: NAME, the name, NEWNAME,
        /// FILENAME, SIZE and its unit, MAXSIZE option, value and unit, then FILEGROWTH and its
        /// unit. The factory receives the parts in this order, so reordering the calls changes
        /// which part lands in which position.
        /// </summary>
        public TSqlDatabaseFileSpec(TSqlKeyword name, SqlName realName, TSqlKeyword newName, TSqlFileName fileName, SqlIntegerLiteral size, SqlKeyword sizeUnit, SqlKeyword maxSizeOption, SqlIntegerLiteral maxSize, SqlKeyword maxSizeUnit, SqlIntegerLiteral fileGrowth, SqlKeyword fileGrowthUnit)
          : this(TSqlLanguageServices.Instance.Factory.DatabaseFileSpecFactory.Create(visitor => { visitor.AddSpecial(name); visitor.AddSpecial(realName); visitor.AddSpecial(newName); visitor.AddSpecial(fileName); visitor.AddSpecial(size); visitor.AddSpecial(sizeUnit); visitor.AddSpecial(maxSizeOption); visitor.AddSpecial(maxSize); visitor.AddSpecial(maxSizeUnit); visitor.AddSpecial(fileGrowth); visitor.AddSpecial(fileGrowthUnit); }))
        {
        }
    }

    // <alterDatabaseAddDropOrModifyFileGroup> ::= "ADD" "FILEGROUP" <file_group_name> [ "CONTAINS" "FILESTREAM" ]
    //    | "DROP" "FILEGROUP" <file_group_name>
    //    | "MODIFY" "FILEGROUP" <file_group_name> ( "AUTOGROW_SINGLE_FILE" | "AUTOGROW_ALL_FILES" | "UPDATABILITY" ( "READONLY" | "READWRITE" ) | "DEFAULT" )
    public partial class TSqlAlterDatabaseAddDropOrModifyFileGroup
    {
        /// <summary>
        /// The parts are added in clause order: the ADD, DROP or MODIFY keyword, the group name,
        /// CONTAINS FILESTREAM, the MODIFY option, then READONLY or READWRITE.
        /// </summary>
        public TSqlAlterDatabaseAddDropOrModifyFileGroup(TSqlKeyword modifier, SqlIdentifier groupName, TSqlKeyword containsFileStream, TSqlKeyword option, TSqlKeyword readOnlyOrReadWrite)
          : this(TSqlLanguageServices.Instance.Factory.AlterDatabaseAddDropOrModifyFileGroupFactory.Create(visitor => { visitor.AddSpecial(modifier); visitor.AddSpecial(groupName); visitor.AddSpecial(containsFileStream); visitor.AddSpecial(option); visitor.AddSpecial(readOnlyOrReadWrite); }))
        {
        }
    }

    [Category("Statement", false)]
    [GrammarElement("ALTER DATABASE", true, false)]
    public partial class TSqlAlterDatabaseStatement { }

    /*
    <alter_database_file_opt> ::= "NEW_BROKER" 
    | "ENABLE_BROKER" 
    | "DISABLE_BROKER"
    | "MESSAGE" "FORWARD" <user_name_id>
    | "WITH" <database_termination_opt> { "," <database_termination_opt> }
    | <alter_database_file_group>

    <database_termination_opt> ::= "NO_WAIT" | "ONLINE" | "OFFLINE" | "ROLLBACK" [<termination_time>] | "ROLLBACK" "AFTER" <lit_int> | "ROLLBACK" "IMMEDIATE" | <move_db_opt> | "ALLOW_SNAPSHOT_ISOLATION_STATE" "=" "ON"|"OFF" | "READ_COMMITTED_SNAPSHOT_STATE" "=" "ON"|"OFF"  
    | "READ_ONLY" | "READ_WRITE" | "RESTRICTED_USER" | "SINGLE_USER" | "MULTI_USER" | "EMERGENCY" | <auto_option> | <read_option>| <disk_option>

    <auto_option> ::= "AUTO_CLOSE" ( "ON" | "OFF" )
    | "AUTO_SHRINK" ( "ON" | "OFF" )
    | "AUTO_UPDATE_STATISTICS" ( "ON" | "OFF" ) 
    | "AUTO_CREATE_STATISTICS" ( {"ON" | "OFF" | "ON" "(" "INCREMENTAL" "=" "ON" | "OFF" ")"} )
    | "ALLOW_SNAPSHOT_ISOLATION" ( "ON" | "OFF" )

    <read_option> ::= "READ_COMMITTED_SNAPSHOT" ( "ON" | "OFF" )
     
    <disk_option> ::= "DEFAULT_FULLTEXT_LANGUAGE" "=" ( <lang_term> | <lcid_int4> | <lang_const_int4> )
    | "DEFAULT_LANGUAGE" "=" ( <lang_term>| <lcid_int4> | <lang_const_int4> )
    | "DB_CHAINING" ( "ON" | "OFF" )
    | "FILESTREAM" "(" <filestream_settings> ")"
    | "NESTED_TRIGGERS" "=" ( "OFF" | "ON" )
    | "TRANSFORM_NOISE_WORDS" "=" ( "OFF" | "ON" )
    | "TWO_DIGIT_YEAR_CUTOFF" "=" { <lang_const_int4> | <int> }

    eg
     [ 
      { NO_WAIT | ROLLBACK AFTER integer [ SECONDS ] | ROLLBACK IMMEDIATE }
    ]
    AD [ <termination> ]  
      | ROLLBACK AFTER integer [ SECONDS ]  
      | ROLLBACK IMMEDIATE
    }
    <filestream_settings> ::= "NON_TRANSACTED_ACCESS" "=" ( "OFF" | "READ_ONLY" | "READ_WRITE" | "FULL" ) 
    | "DIRECTORY_NAME" "=" <directory_name>
    */

    public partial class TSqlAlterDatabaseModifyNewBroker
    {
        /// <summary>
        /// The keyword is checked before the generated constructor runs, so an invalid keyword
        /// fails with ArgumentException and no node is built.
        /// </summary>
        public TSqlAlterDatabaseModifyNewBroker(TSqlKeyword modifier)
          : this(MakeName(modifier))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseModifyNewBroker Create(TSqlKeyword modifier)
        {
            // Create goes through the factory and skips the MakeName check, so it accepts any
            // keyword.
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseNewBrokerFactory.Create(visitor => visitor.AddSpecial(modifier));
        }
        private static TSqlKeyword MakeName(TSqlKeyword modifier)
        {
            // Only NEW_BROKER is accepted here; ENABLE_BROKER and DISABLE_BROKER belong to
            // TSqlAlterDatabaseForceOrRemoveBroker.
            if (modifier == TSqlKeyword.New_broker)
            {
                return modifier;
            }
            throw new ArgumentException("Invalid modifier");
        }
    }

    public partial class TSqlAlterDatabaseForceOrRemoveBroker 
    {
        public TSqlAlterDatabaseForceOrRemoveBroker(TSqlKeyword option)
          : this(MakeName(option))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseForceOrRemoveBroker Create(TSqlKeyword option)
        {
            // Like the other Create methods, this skips the keyword check done by the constructor.
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseForceOrRemoveBrokerFactory.Create(visitor => visitor.AddSpecial(option));
        }
        private static TSqlKeyword MakeName(TSqlKeyword option)
        {
            // Only ENABLE_BROKER or DISABLE_BROKER passes; any other keyword, including null,
            // throws.
            if (option == TSqlKeyword.Enable_broker || option == TSqlKeyword.Disable_broker)
            {
                return option;
            }
            throw new ArgumentException("Invalid option");
        }
    }

    public partial class TSqlAlterDatabaseForward 
    {
        /// <summary>
        /// All three parts are checked together, but only the user name is handed to the chained
        /// constructor.
        /// </summary>
        public TSqlAlterDatabaseForward(TSqlKeyword message, TSqlKeyword option, SqlRegularIdentifier userName)
          : this(MakeName(message, option, userName))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseForward Create(TSqlKeyword message, TSqlKeyword option, SqlRegularIdentifier userName)
        {
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseForwardFactory.Create(visitor => { visitor.AddSpecial(message); visitor.AddSpecial(option); visitor.AddSpecial(userName); });
        }
        private static SqlRegularIdentifier MakeName(TSqlKeyword message, TSqlKeyword option, SqlRegularIdentifier userName)
        {
            // MESSAGE must come before FORWARD and a user name must be present. A mismatch or a
            // null name throws, with the same message as the keyword checks.
            if (message == TSqlKeyword.Message && option == TSqlKeyword.Forward && userName != null)
            {
                return userName;
            }
            throw new ArgumentException("Invalid modifier");
        }
    }

    public partial class TSqlAlterDatabaseReadOnly 
    {
        public TSqlAlterDatabaseReadOnly(TSqlKeyword modifier)
          : this(MakeName(modifier))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseReadOnly Create(TSqlKeyword modifier)
        {
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseReadOnlyFactory.Create(visitor => visitor.AddSpecial(modifier));
        }
        private static TSqlKeyword MakeName(TSqlKeyword modifier)
        {
            // READ_ONLY and READ_WRITE are the only accepted values, matching the database
            // termination options in the grammar above.
            if (modifier == TSqlKeyword.Read_only || modifier == TSqlKeyword.Read_write)
            {
                return modifier;
            }
            throw new ArgumentException("Invalid modifier");
        }
    }

    public partial class TSqlAlterDatabaseRestricted
    {
        public TSqlAlterDatabaseRestricted(TSqlKeyword modifier)
          : this(MakeName(modifier))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseRestricted Create(TSqlKeyword modifier)
        {
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseRestrictedFactory.Create(visitor => visitor.AddSpecial(modifier));
        }
        private static TSqlKeyword MakeName(TSqlKeyword modifier)
        {
            // The four user-access and state keywords from the grammar are the only values
            // accepted here.
            if (modifier == TSqlKeyword.Restricted_user || modifier == TSqlKeyword.Single_user || modifier == TSqlKeyword.Multi_user || modifier == TSqlKeyword.Emergency)
            {
                return modifier;
            }
            throw new ArgumentException("Invalid modifier");
        }
    }

    public partial class TSqlAlterDatabaseModify
    {
        public TSqlAlterDatabaseModify(TSqlKeyword modifier)
          : this(MakeName(modifier))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseModify Create(TSqlKeyword modifier)
        {
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseModifyFactory.Create(visitor => visitor.AddSpecial(modifier));
        }
        private static TSqlKeyword MakeName(TSqlKeyword modifier)
        {
            // ONLINE, OFFLINE, NO_WAIT and IMMEDIATE are accepted. Any other keyword throws before
            // the node is built.
            if (modifier == TSqlKeyword.Online || modifier == TSqlKeyword.Offline || modifier == TSqlKeyword.No_wait || modifier == TSqlKeyword.Immediate)
            {
                return modifier;
            }
            throw new ArgumentException("Invalid modifier");
        }
    }

    public partial class TSqlAlterDatabaseModifyWithRollback 
    {

        /// <summary>
        /// Returns a copy and leaves this node unchanged. The Rollback and Termination parts are
        /// cleared and the given keyword is supplied in their place.
        /// </summary>
        public TSqlAlterDatabaseModifyWithRollback Ariathmetic(TSqlKeyword modifier)
        {
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseModifyWithRollbackFactory.Copy(this, visitor => Clear(visitor, new[] { "Rollback", "Termination" }, modifier));
        }

        public TSqlAlterDatabaseModifyWithRollback Ariathmetic(SqlIntegerLiteral rollback)
        {
            // Setting a rollback count clears IMMEDIATE, so the copy never carries both a count
            // and IMMEDIATE.
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseModifyWithRollbackFactory.Copy(this, visitor => visitor.Modify("Rollback", rollback).Clear("Rollback", "Immediate"));
        }

        public TSqlAlterDatabaseModifyWithRollback Ariathmetic(TSqlTerminationOption termination)
        {
            // Setting a termination option also clears IMMEDIATE, as the rollback-count overload
            // does.
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseModifyWithRollbackFactory.Copy(this, visitor => visitor.Modify("Termination", termination).Clear("Rollback", "Immediate"));
        }

        public TSqlAlterDatabaseModifyWithRollback(SqlIntegerLiteral rollback)
          : this(MakeName(rollback))
        { }

        // convenience factory
        /// <summary>
        /// Create a proper ALTER DATABASE node.
        /// </summary>
        public static TSqlAlterDatabaseModifyWithRollback Create(TSqlKeyword rollbackModifier, SqlIntegerLiteral rollback, TSqlTerminationOption termination)
        {
            // All three parts are passed through unchecked; the null check applies only to the
            // constructor.
            return TSqlLanguageServices.Instance.Factory.AlterDatabaseModifyWithRollbackFactory.Create(visitor => { visitor.AddSpecial(rollbackModifier); visitor.AddSpecial(rollback); visitor.AddSpecial(termination); });
        }
        private static SqlIntegerLiteral MakeName(SqlIntegerLiteral rollback)
        {
            if (rollback == null)
            {
                // A null rollback fails here, with the parameter name, before the chained
                // constructor runs.
                throw new ArgumentNullException("rollback");
            }
            return rollback;
        }
    }
}

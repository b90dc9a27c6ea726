/*
 * Gives each listed SQL word a fixed integer code, and many of the small choice enums in this
 * namespace reuse those codes, so casting one of their values to Keyword lands on the member for
 * the same word wherever the codes agree. Most members carry a pattern comment made of bracketed
 * letter pairs, each pair accepting one letter in either case; the one plain comment, over
 * Disable_Directory_Link_Check, spells the word in capitals. The codes fall in two parts: a run
 * from 649 to 1196, then, after LAST and NoEncrypt, lower codes starting with Access at 3.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum Keyword
  {
		/// <summary>
		/// Absent alone sits at code 1, ahead of the 649 run; AbsentNull.Absent uses the same 1.
		/// </summary>
		Absent	= 1,
		/// <summary>
		/// First code of the run: from here down to Zoned, each member is one more than the one
		/// above, ending at 1196.
		/// </summary>
		Accessible	= 649,
		/// <summary>
		/// OraType.AccessType reuses 650, so that OraType value converts to this member by a plain
		/// cast.
		/// </summary>
		AccessType	= 650,
		Across	= 651,
		Administer	= 652,
		Advanced	= 653,
		Advisor	= 654,
		Agent	= 655,
		Aggregate	= 656,
		Allow	= 657,
		Analytic	= 658,
		Ancestor	= 659,
		AnyData	= 660,
		AnyDataSet	= 661,
		/// <summary>
		/// AnySchema's 662 falls between AnyDataSet and AnyType, but AnyTypes has no member for it,
		/// so none of AnyTypes' three values maps to it.
		/// </summary>
		AnySchema	= 662,
		AnyType	= 663,
		Archival	= 664,
		Archive	= 665,
		//[aA][rR][cC][hH][iI][vV][eE][lL][oO][gG]
		Archivelog	= 666,
		Arraylen	= 667,
		Associate	= 668,
		//[aA][uU][dD][iI][tT]
		Audit	= 669,
		Authenticated	= 670,
		//[aA][uU][tT][hH][iI][dD]
		Authid	= 671,
		Auto	= 672,
		//[aA][uU][tT][oO][mM][aA][tT][iI][cC]
		Automatic	= 673,
		Autonomous_Transaction	= 674,
		Average_Rank	= 675,
		//[bB][aA][dD][fF][iI][lL][eE]
		Badfile	= 676,
		Basic	= 677,
		Basicfile	= 678,
		//[bB][aA][tT][cC][hH]
		Batch	= 679,
		Become	= 680,
		Beginning	= 681,
		Bequeath	= 682,
		//[bB][fF][iI][lL][eE]
		Bfile	= 683,
		//[bB][iI][gG]
		Big	= 684,
		/// <summary>
		/// OraType spells Binary_Double, Binary_Float and Binary_Integer without underscores at the
		/// same 685 to 687, so only a cast by value, not Enum.Parse by name, links the two enums.
		/// </summary>
		Binary_Double	= 685,
		Binary_Float	= 686,
		Binary_Integer	= 687,
		//[bB][iI][tT][mM][aA][pP]
		Bitmap	= 688,
		Block	= 689,
		Blockchain	= 690,
		//[bB][oO][dD][yY]
		Body	= 691,
		Buffer_Pool	= 692,
		//[bB][uU][lL][kK]
		Bulk	= 693,
		Bulk_Exceptions	= 694,
		Bulk_Rowcount	= 695,
		//[bB][yY]
		By	= 696,
		Byte	= 697,
		Byteordermark	= 698,
		Bytes	= 699,
		Cancel	= 700,
		Capacity	= 701,
		Cell_Flash_Cache	= 702,
		Change	= 703,
		Characterset	= 704,
		Charsetform	= 705,
		Charsetid	= 706,
		Checkpoint	= 707,
		Chr	= 708,
		Chunk	= 709,
		Class	= 710,
		Clustering	= 711,
		Column_Value	= 712,
		Compact	= 713,
		//[cC][oO][mM][pP][iI][lL][eE]
		Compile	= 714,
		Complete	= 715,
		/// <summary>
		/// The underscore is part of this member's name, so ToString gives Compound_, and parsing
		/// Compound alone does not find it.
		/// </summary>
		Compound_	= 716,
		//[cC][oO][mM][pP][rR][eE][sS][sS]
		Compress	= 717,
		Computation	= 718,
		Concat	= 719,
		Connect_By_Root	= 720,
		Constant	= 721,
		Constraints	= 722,
		Container	= 723,
		//[cC][oO][nN][tT][aA][iI][nN][eE][rR]_[mM][aA][pP]
		Container_Map	= 724,
		Containers	= 725,
		//[cC][oO][nN][tT][aA][iI][nN][eE][rR][sS]_[dD][eE][fF][aA][uU][lL][tT]
		Containers_Default	= 726,
		Contents	= 727,
		Context	= 728,
		Controlfile	= 729,
		Conversion	= 730,
		Counted	= 731,
		Coverage	= 732,
		Creation	= 733,
		Credential	= 734,
		Critical	= 735,
		Crossedition	= 736,
		//[cC][uU][rR][rR][vV][aA][lL]
		Currval	= 737,
		/// <summary>
		/// OraType.D carries the same 738.
		/// </summary>
		D	= 738,
		Datapump	= 739,
		//[dD][aA][tT][aA][fF][iI][lL][eE]
		Datafile	= 740,
		//[dD][aA][tT][eE]_[cC][aA][cC][hH][eE]
		Date_Cache	= 741,
		//[dD][aA][tT][eE]_[fF][oO][rR][mM][aA][tT]
		Date_Format	= 742,
		Dba	= 743,
		Dba_Recyclebin	= 744,
		DBURIType	= 745,
		//[dD][bB]_[rR][oO][lL][eE]_[cC][hH][aA][nN][gG][eE]
		Db_Role_Change	= 746,
		//[dD][dD][lL]
		Ddl	= 747,
		/// <summary>
		/// IncrementDecrement pairs Decrement 748 with Increment 256 from the low part.
		/// </summary>
		Decrement	= 748,
		//[dD][eE][cC][rR][yY][pP][tT]
		Decrypt	= 749,
		Deduplicate	= 750,
		//[dD][eE][fF][aA][uU][lL][tT][iI][fF]
		Defaultif	= 751,
		//[dD][eE][fF][iI][nN][eE]
		Define	= 752,
		//[dD][eE][gG][rR][eE][eE]
		Degree	= 753,
		/// <summary>
		/// DeleteDisableEnableAll takes Delete_All 754, Disable_All 766 and Enable_All 792, while
		/// DeleteDisableEnable takes the plain Delete 155, Disable 765 and Enable 791.
		/// </summary>
		Delete_All	= 754,
		Deleting	= 755,
		//[dD][eE][lL][iI][mM][iI][tT][eE][dD]
		Delimited	= 756,
		Demand	= 757,
		Deprecate	= 758,
		//[dD][eE][tT][eE][cC][tT][eE][dD]
		Detected	= 759,
		Dictionary	= 760,
		//[dD][iI][mM][eE][nN][sS][iI][oO][nN]
		Dimension	= 761,
		Document	= 762,
		//[dD][iI][rR][eE][cC][tT][iI][oO]
		Directio	= 763,
		//[dD][iI][rR][eE][cC][tT][oO][rR][yY]
		Directory	= 764,
		Disable	= 765,
		Disable_All	= 766,
		//DISABLE_DIRECTORY_LINK_CHECK
		Disable_Directory_Link_Check	= 767,
		Disallow	= 768,
		Disassociate	= 769,
		//[dD][iI][sS][cC][aA][rR][dD][fF][iI][lL][eE]
		Discardfile	= 770,
		Dismount	= 771,
		Distribute	= 772,
		Dml	= 773,
		//[dD][nN][fF][sS]_[dD][iI][sS][aA][bB][lL][eE]
		DNFS_Disable	= 774,
		//[dD][nN][fF][sS]_[eE][nN][aA][bB][lL][eE]
		DNFS_Enable	= 775,
		/// <summary>
		/// DnfsSkipDateCache and DnfsSkipDateCacheReadsize spell 776 as DNSF_Readbuffers, so their
		/// values reach this member by cast, never by name.
		/// </summary>
		DNFS_Readbuffers	= 776,
		DollarElse	= 777,
		DollarElsif	= 778,
		DollarEnd	= 779,
		DollarIf	= 780,
		DollarThen	= 781,
		Dump	= 782,
		Duplicate	= 783,
		Duplicated	= 784,
		//[dD][uU][rR][aA][tT][iI][oO][nN]
		Duration	= 785,
		E	= 786,
		Edition	= 787,
		//[eE][dD][iI][tT][iI][oO][nN][aA][bB][lL][eE]
		Editionable	= 788,
		//[eE][dD][iI][tT][iI][oO][nN][iI][nN][gG]
		Editioning	= 789,
		Embedded	= 790,
		Enable	= 791,
		Enable_All	= 792,
		Enclosed	= 793,
		Encrypt	= 794,
		Encryption	= 795,
		/// <summary>
		/// DatapumpAccessParameters uses 796 for this same word and 1137 for Tableexists.
		/// </summary>
		Encryptpasswordisnull	= 796,
		Endian	= 797,
		//[eE][rR][rR][oO][rR][sS]
		Errors	= 798,
		//[eE][rR][rR][oO][rR]_[cC][oO][dD][eE]
		Error_Code	= 799,
		//[eE][rR][rR][oO][rR]_[iI][nN][dD][eE][xX]
		Error_Index	= 800,
		//[eE][vV][aA][lL][uU][aA][tT][eE]
		Evaluate	= 801,
		EvalName	= 802,
		//[eE][vV][eE][nN][tT][sS]
		Events	= 803,
		//[eE][xX][cC][eE][pP][tT][iI][oO][nN]_[iI][nN][iI][tT]
		Exception_Init	= 804,
		//[eE][xX][cC][eE][pP][tT][iI][oO][nN][sS]
		Exceptions	= 805,
		//[eE][xX][cC][hH][aA][nN][gG][eE]
		Exchange	= 806,
		//[eE][xX][cC][lL][uU][sS][iI][vV][eE]
		Exclusive	= 807,
		//[eE][xX][eE][mM][pP][tT]
		Exempt	= 808,
		//[eE][xX][pP][lL][aA][iI][nN]
		Explain	= 809,
		//[eE][xX][tT][eE][nN][dD]
		Extend	= 810,
		Extended	= 811,
		Extent	= 812,
		//[eE][xX][tT][eE][rR][nN][aA][lL][lL][yY]
		Externally	= 813,
		//[eE][xX][tT][rR][aA]
		Extra	= 814,
		/// <summary>
		/// OraType.F carries the same 815.
		/// </summary>
		F	= 815,
		//[fF][aA][cC][tT]
		Fact	= 816,
		Fast	= 817,
		//[fF][iI][eE][lL][dD]
		Field	= 818,
		//[fF][iI][eE][lL][dD]_[nN][aA][mM][eE][sS]
		Field_Names	= 819,
		//[fF][iI][eE][lL][dD][sS]
		Fields	= 820,
		Files	= 821,
		Filesystem_Like_Logging	= 822,
		Fixed	= 823,
		Flash_Cache	= 824,
		Flashback	= 825,
		Flush	= 826,
		Folder	= 827,
		Follows	= 828,
		ForAll	= 829,
		//[fF][oO][rR][cC][eE]
		Force	= 830,
		Forward	= 831,
		//[fF][rR][eE][eE][lL][iI][sS][tT]
		Freelist	= 832,
		Freelists	= 833,
		Freepools	= 834,
		G	= 835,
		Hadoop_Trailers	= 836,
		//[hH][eE][aA][pP]
		Heap	= 837,
		Hierarchies	= 838,
		/// <summary>
		/// Hier_Ancestor 839 and Hier_Parent 848 bound the Hier_ run. HierFunctionName holds 840 to
		/// 842 and 845 to 847, HierLeadLag holds 843 and 844 between them, and neither enum has 839
		/// or 848.
		/// </summary>
		Hier_Ancestor	= 839,
		Hier_Caption	= 840,
		Hier_Depth	= 841,
		Hier_Description	= 842,
		/// <summary>
		/// HierLeadLag lists HierLead 844 before HierLag 843, but its values still equal these two
		/// codes, so its order does not affect casts.
		/// </summary>
		Hier_Lag	= 843,
		Hier_Lead	= 844,
		Hier_Level	= 845,
		Hier_Member_Name	= 846,
		Hier_Member_Unique_Name	= 847,
		Hier_Parent	= 848,
		High	= 849,
		HTTPURIType	= 850,
		Id	= 851,
		Identified	= 852,
		Identifier	= 853,
		Ignore_chars_after_eor	= 854,
		/// <summary>
		/// DnfsSkipDateCacheReadsize spells this Ignore_Header; Enum.Parse matches names
		/// case-sensitively by default, so that spelling finds this member only when case is
		/// ignored.
		/// </summary>
		Ignore_header	= 855,
		//[iI][lL][mM]
		Ilm	= 856,
		Indent	= 857,
		Indexing	= 858,
		//[iI][nN][dD][eE][xX][eE][sS]
		Indexes	= 859,
		//[iI][nN][dD][eE][xX][tT][yY][pP][eE]
		Indextype	= 860,
		Indices	= 861,
		Inherit	= 862,
		Initial	= 863,
		Initrans	= 864,
		Inmemory	= 865,
		Inserting	= 866,
		Instances	= 867,
		Internal	= 868,
		Invalidate	= 869,
		Invalidation	= 870,
		Invisible	= 871,
		IO_Options	= 872,
		//[iI][sS][oO][pP][eE][nN]
		Isopen	= 873,
		Iterate	= 874,
		Java	= 875,
		Job	= 876,
		/// <summary>
		/// OraType.Json uses 281, which no member of this enum holds, so that value cast to Keyword
		/// prints as the number 281.
		/// </summary>
		Json_Arrayagg	= 877,
		Json_Object	= 878,
		Json_Objectagg	= 879,
		Json_value	= 880,
		K	= 881,
		Keep_Duplicates	= 882,
		/// <summary>
		/// LeadLagFunctionName drops the underscores, as in LagDiff, LagDifPercent, LeadDiff and
		/// LeadDiffPercent, but keeps the codes 883, 884, 888 and 889.
		/// </summary>
		Lag_diff	= 883,
		Lag_diff_percent	= 884,
		Lax	= 885,
		Layer	= 886,
		Ldrtrim	= 887,
		Lead_diff	= 888,
		Lead_diff_percent	= 889,
		Less	= 890,
		Levels	= 891,
		Library	= 892,
		Link	= 893,
		List	= 894,
		Lists	= 895,
		//[lL][iI][tT][tT][lL][eE]
		Little	= 896,
		LLS	= 897,
		Load	= 898,
		//[lL][oO][bB]
		Lob	= 899,
		//[lL][oO][bB][fF][iI][lL][eE]
		Lobfile	= 900,
		//[lL][oO][bB][sS]
		Lobs	= 901,
		Lock	= 902,
		Lockdown	= 903,
		Locked	= 904,
		Locking	= 905,
		//[lL][oO][gG][fF][iI][lL][eE]
		Logfile	= 906,
		Logging	= 907,
		Logical	= 908,
		Logmining	= 909,
		Logoff	= 910,
		Low	= 911,
		Low_Cost_Tbs	= 912,
		Lrtrim	= 913,
		Ltrim	= 914,
		//[mM][aA][iI][nN]
		Main	= 915,
		//[mM][aA][nN][aA][gG][eE]
		Manage	= 916,
		Management	= 917,
		//[mM][aA][nN][uU][aA][lL]
		Manual	= 918,
		Mapping	= 919,
		//[mM][aA][sS][kK]
		Mask	= 920,
		MatchRecognize	= 921,
		//[mM][aA][xX][dD][aA][tT][aA][fF][iI][lL][eE][sS]
		Maxdatafiles	= 922,
		//[mM][aA][xX][eE][xX][tT][eE][nN][tT][sS]
		Maxextents	= 923,
		Maxinstances	= 924,
		//[mM][aA][xX][lL][eE][nN]
		Maxlen	= 925,
		//[mM][aA][xX][lL][oO][gG][fF][iI][lL][eE][sS]
		Maxlogfiles	= 926,
		//[mM][aA][xX][lL][oO][gG][hH][iI][sS][tT][oO][rR][yY]
		Maxloghistory	= 927,
		//[mM][aA][xX][lL][oO][gG][mM][eE][mM][bB][eE][rR][sS]
		Maxlogmembers	= 928,
		//[mM][aA][xX][sS][iI][zZ][eE]
		Maxsize	= 929,
		//[mM][aA][xX][tT][rR][aA][nN][sS]
		Maxtrans	= 930,
		Mdsys	= 931,
		//[mM][eE][aA][sS][uU][rR][eE]
		Measure	= 932,
		Measures	= 933,
		//[mM][eE][dD][iI][uU][mM]
		Medium	= 934,
		//[mM][eE][mM][cC][oO][mM][pP][rR][eE][sS][sS]
		Memcompress	= 935,
		//[mM][eE][mM][oO][pP][tT][iI][mM][iI][zZ][eE]
		Memoptimize	= 936,
		//[mM][eE][tT][aA][dD][aA][tT][aA]
		Metadata	= 937,
		//[mM][iI][nN][eE][xX][tT][eE][nN][tT][sS]
		Minextents	= 938,
		Mining	= 939,
		Mismatch	= 940,
		Missing	= 941,
		Mode	= 942,
		Model	= 943,
		//[mM][oO][dD][iI][fF][iI][cC][aA][tT][iI][oO][nN]
		Modification	= 944,
		//[mM][oO][nN][iI][tT][oO][rR][iI][nN][gG]
		Monitoring	= 945,
		//[mM][oO][uU][nN][tT]
		Mount	= 946,
		Movement	= 947,
		//[mM][uU][lL][tT][iI][vV][aA][lL][uU][eE]
		Multivalue	= 948,
		//[mM][uU][tT][aA][bB][lL][eE]
		Mutable	= 949,
		//[nN][aA][vV]
		Nav	= 950,
		//[nN][eE][wW][lL][iI][nN][eE]
		Newline	= 951,
		//[nN][eE][xX][tT][vV][aA][lL]
		Nextval	= 952,
		//[nN][oO][aA][rR][cC][hH][iI][vV][eE][lL][oO][gG]
		Noarchivelog	= 953,
		//[nN][oO][aA][uU][dD][iI][tT]
		Noaudit	= 954,
		//[nN][oO][bB][aA][dD][fF][iI][lL][eE]
		Nobadfile	= 955,
		//[nN][oO][cC][hH][eE][cC][kK]
		Nocheck	= 956,
		//[nN][oO][cC][oO][mM][pP][rR][eE][sS][sS]
		Nocompress	= 957,
		//[nN][oO][cC][oO][pP][yY]
		Nocopy	= 958,
		//[nN][oO][dD][iI][rR][eE][cC][tT][iI][oO]
		Nodirectio	= 959,
		//[nN][oO][dD][iI][sS][cC][aA][rR][dD][fF][iI][lL][eE]
		Nodiscardfile	= 960,
		/// <summary>
		/// ExtendNoExtend.NoExtend maps here through its 961.
		/// </summary>
		NoExtend	= 961,
		//[nN][oO][kK][eE][eE][pP]
		Nokeep	= 962,
		//[nN][oO][lL][oO][gG][fF][iI][lL][eE]
		Nologfile	= 963,
		/// <summary>
		/// LoggingClauseKeyword.NOLOGGING shares 964, just as its LOGGING 907 and
		/// FILESYSTEM_LIKE_LOGGING 822 share the codes of Logging and Filesystem_Like_Logging; the
		/// names differ only in case.
		/// </summary>
		NoLogging	= 964,
		//[nN][oO][mM][aA][pP][pP][iI][nN][gG]
		Nomapping	= 965,
		//[nN][oO][mM][oO][nN][iI][tT][oO][rR][iI][nN][gG]
		Nomonitoring	= 966,
		//[nN][oO][nN][eE][dD][iI][tT][iI][oO][nN][aA][bB][lL][eE]
		Noneditionable	= 967,
		//[nN][oO][nN]_[sS][cC][hH][eE][mM][aA]
		NonSchema	= 968,
		Nonullif	= 969,
		Noparallel	= 970,
		//[nN][oO][pP][aA][rR][tT][iI][tT][iI][oO][nN]
		NoPartition	= 971,
		NoPrecheck	= 972,
		//[nN][oO][rR][eE][sS][eE][tT][lL][oO][gG][sS]
		Noresetlogs	= 973,
		//[nN][oO][rR][mM][aA][lL]
		Normal	= 974,
		//[nN][oO][rR][oO][wW][dD][eE][pP][eE][nN][dD][eE][nN][cC][iI][eE][sS]
		Norowdependencies	= 975,
		/// <summary>
		/// CommonSequenceKeyword keeps NoScale 976 and NoShard 977, and names 962 NoKeep where this
		/// enum has Nokeep.
		/// </summary>
		NoScale	= 976,
		NoShard	= 977,
		//[nN][oO][sS][oO][rR][tT]
		Nosort	= 978,
		//[nN][oO][tT][fF][oO][uU][nN][dD]
		Notfound	= 979,
		Notification	= 980,
		Notrim	= 981,
		Novalidate	= 982,
		//[nN][oO][wW][aA][iI][tT]
		Nowait	= 983,
		//[nN][uU][mM][eE][rR][aA][lL]
		Numeral	= 984,
		//[nN][vV][aA][rR][cC][hH][aA][rR]2
		Nvarchar2	= 985,
		//[nN][vV][lL]
		Nvl	= 986,
		Nvl2	= 987,
		//[oO][fF][fF][lL][iI][nN][eE]
		Offline	= 988,
		//[oO][iI][dD]
		Oid	= 989,
		Oidindex	= 990,
		//[oO][lL][tT][pP]
		Oltp	= 991,
		//[oO][nN][lL][iI][nN][eE]
		Online	= 992,
		Opaque	= 993,
		//[oO][pP][eE][rR][aA][tT][oO][rR]
		Operator	= 994,
		Optimal	= 995,
		Optimize	= 996,
		Optionally	= 997,
		/// <summary>
		/// AccessDriverTypes copies the four Oracle_ members with the same names and the codes 998
		/// to 1001.
		/// </summary>
		Oracle_datapump	= 998,
		Oracle_hdfs	= 999,
		Oracle_hive	= 1000,
		Oracle_loader	= 1001,
		//[oO][rR][gG][aA][nN][iI][zZ][aA][tT][iI][oO][nN]
		Organization	= 1002,
		//[oO][sS][oO][nN]
		Oson	= 1003,
		//[oO][uU][tT][lL][iI][nN][eE]
		Outline	= 1004,
		Override	= 1005,
		Own	= 1006,
		P	= 1007,
		//[pP][aA][cC][kK][aA][gG][eE]
		Package	= 1008,
		//[pP][aA][iI][rR][sS]
		Pairs	= 1009,
		//[pP][aA][rR][aA][lL][lL][eE][lL]_[eE][nN][aA][bB][lL][eE]
		Parallel_enable	= 1010,
		Parent	= 1011,
		//[pP][aA][rR][tT][iI][tT][iI][oO][nN]
		Partition	= 1012,
		Pattern	= 1013,
		//[pP][cC][tT][fF][rR][eE][eE]
		Pctfree	= 1014,
		Pctincrease	= 1015,
		Pctthreshold	= 1016,
		Pctused	= 1017,
		Pctversion	= 1018,
		/// <summary>
		/// CreateTypeOptionsKeywords shares only Persistable with this enum; its Final and
		/// Instantiable codes have no member here.
		/// </summary>
		Persistable	= 1019,
		Pipe	= 1020,
		Pipelined	= 1021,
		Plan	= 1022,
		/// <summary>
		/// OraType calls this PlsInteger, with the same 1023.
		/// </summary>
		Pls_Integer	= 1023,
		Pluggable	= 1024,
		Polymorphic	= 1025,
		Pragma	= 1026,
		Prebuilt	= 1027,
		Precedes	= 1028,
		Precheck	= 1029,
		Preprocessor	= 1030,
		Pretty	= 1031,
		Priority	= 1032,
		Private	= 1033,
		Privilege	= 1034,
		Process	= 1035,
		Program	= 1036,
		//[qQ][uU][oO][tT][aA]
		Quota	= 1037,
		Raise	= 1038,
		Ratio_to_report	= 1039,
		//[rR][aA][wW]
		Raw	= 1040,
		//[rR][eE][aA][dD][sS][iI][zZ][eE]
		Readsize	= 1041,
		//[rR][eE][cC][oO][rR][dD]
		Record	= 1042,
		//[rR][eE][cC][oO][rR][dD][sS]
		Records	= 1043,
		Recover	= 1044,
		Recycle	= 1045,
		Redaction	= 1046,
		Redefine	= 1047,
		Reduced	= 1048,
		Reference	= 1049,
		Reject	= 1050,
		//[rR][eE][kK][eE][yY]
		Rekey	= 1051,
		Relational	= 1052,
		Relies_on	= 1053,
		Remote	= 1054,
		//[rR][eE][pP][lL][aA][cC][eE]
		REPLACE	= 1055,
		//[rR][eE][pP][lL][iI][cC][aA][tT][iI][oO][nN]
		Replication	= 1056,
		Resetlogs	= 1057,
		Restrict_References	= 1058,
		Restricted	= 1059,
		Result_cache	= 1060,
		Resumable	= 1061,
		Retention	= 1062,
		Reuse	= 1063,
		Rewrite	= 1064,
		RNDS	= 1065,
		RNPS	= 1066,
		//[rR][oO][lL][eE][sS]
		Roles	= 1067,
		//[rR][oO][uU][nN][dD]
		Round	= 1068,
		Rowcount	= 1069,
		//[rR][oO][wW][dD][eE][pP][eE][nN][dD][eE][nN][cC][iI][eE][sS]
		Rowdependencies	= 1070,
		//[rR][oO][wW][iI][dD]
		Rowid	= 1071,
		Rowlabel	= 1072,
		Rownum	= 1073,
		//[rR][oO][wW][pP][tT][yY][pP][eE]
		Rowtype	= 1074,
		//[rR][tT][rR][iI][mM]
		Rtrim	= 1075,
		//[rR][uU][lL][eE][sS]
		Rules	= 1076,
		Salt	= 1077,
		Sample	= 1078,
		//[sS][aA][vV][eE]
		Save	= 1079,
		//[sS][cC][hH][eE][dD][uU][lL][eE][rR]
		Scheduler	= 1080,
		//[sS][cC][nN]
		Scn	= 1081,
		SDO_Geometry	= 1082,
		SDO_GeoRaster	= 1083,
		SDO_Topo_Geometry	= 1084,
		Securefile	= 1085,
		//[sS][eE][eE][dD]
		Seed	= 1086,
		//[sS][eE][gG][mM][eE][nN][tT]
		Segment	= 1087,
		//[sS][eE][lL][fF]
		Self	= 1088,
		Sequential	= 1089,
		Serially_Reusable	= 1090,
		Servererror	= 1091,
		//[sS][eE][rR][vV][iI][cC][eE]
		Service	= 1092,
		//[sS][eE][tT][tT][iI][nN][gG][sS]
		Settings	= 1093,
		//[sS][hH][aA][rR][dD]
		Shard	= 1094,
		Sharded	= 1095,
		//[sS][hH][aA][rR][dD][sS]
		Shards	= 1096,
		//[sS][hH][aA][rR][eE]
		Share	= 1097,
		//[sS][hH][aA][rR][eE][dD]
		Shared	= 1098,
		Share_of	= 1099,
		Sharing	= 1100,
		//[sS][hH][rR][iI][nN][kK]
		Shrink	= 1101,
		Shutdown	= 1102,
		Siblings	= 1103,
		//[sS][iI][nN][gG][lL][eE]
		Single	= 1104,
		//[sS][iI][zZ][eE][sS]
		Sizes	= 1105,
		//[sS][nN][aA][pP][sS][hH][oO][tT]
		Snapshot	= 1106,
		//[sS][oO][rR][tT]
		Sort	= 1107,
		//[sS][qQ][lL][bB][uU][fF][fF][eE][rR]
		Sqlbuf	= 1108,
		//[sS][qQ][lL][eE][rR][rR][oO][rR]
		Sqlerror	= 1109,
		Sql_macro	= 1110,
		//[sS][tT][aA][rR][tT][oO][fF]
		Startof	= 1111,
		/// <summary>
		/// DatabaseEvents draws all nine of its codes from this enum, Startup and Shutdown among
		/// them.
		/// </summary>
		Startup	= 1112,
		Statement_id	= 1113,
		Stddev	= 1114,
		//[sS][tT][oO][pP]
		Stop	= 1115,
		//[sS][tT][oO][rR][aA][gG][eE]
		Storage	= 1116,
		Store	= 1117,
		Subpartition	= 1118,
		Subpartitions	= 1119,
		Substitutable	= 1120,
		Subtype	= 1121,
		Successful	= 1122,
		Supplemental	= 1123,
		Suppress_WarningPragma	= 1124,
		Suspend	= 1125,
		Switch	= 1126,
		//[sS][yY][sS]
		Sys	= 1127,
		Sysbackup	= 1128,
		Sysdate	= 1129,
		Sysdba	= 1130,
		Sysdg	= 1131,
		//[sS][yY][sS][gG][uU][iI][dD]
		Sysguid	= 1132,
		Syskm	= 1133,
		Sysoper	= 1134,
		//[sS][yY][sS]_[rR][eE][fF][cC][uU][rR][sS][oO][rR]
		Sys_Refcursor	= 1135,
		T	= 1136,
		//[tT][aA][bB][lL][eE][_][eE][xX][iI][sS][tT][sS]
		Tableexists	= 1137,
		Terminated	= 1138,
		//[tT][eE][rR][rR][iI][tT][oO][rR][yY]
		Territory	= 1139,
		Tdo	= 1140,
		Than	= 1141,
		These	= 1142,
		Thread	= 1143,
		Tier	= 1144,
		Timezone_abbr	= 1145,
		Timezone_region	= 1146,
		To_date	= 1147,
		To_number	= 1148,
		To_Timestamp	= 1149,
		To_Timestamp_TZ	= 1150,
		Tracing	= 1151,
		//[tT][rR][aA][nN][sS][fF][oO][rR][mM][sS]
		Transforms	= 1152,
		//[tT][rR][iI][gG][gG][eE][rR][sS]
		Triggers	= 1153,
		//[tT][rR][uU][nN][cC]
		Trunc	= 1154,
		//[tT][rR][uU][sS][tT]
		Trust	= 1155,
		//[tT][uU][nN][iI][nN][gG]
		Tuning	= 1156,
		//[tT][yY][pP][eE][nN][aA][mM][eE]
		Typename	= 1157,
		Udf	= 1158,
		Uid	= 1159,
		//[uU][nN][lL][iI][mM][iI][tT][eE][dD]
		Unlimited	= 1160,
		//[uU][nN][pP][lL][uU][gG]
		Unplug	= 1161,
		Unsigned	= 1162,
		Unusable	= 1163,
		//[uU][pP][dD][aA][tT][eE][dD]
		Updated	= 1164,
		//[uU][pP][dD][aA][tT][iI][nN][gG]
		Updating	= 1165,
		//[uU][pP][sS][eE][rR][tT]
		Upsert	= 1166,
		URIType	= 1167,
		/// <summary>
		/// OraType names 1168 URowId and 1071 RowId, which differ in case from Urowid and Rowid
		/// here.
		/// </summary>
		Urowid	= 1168,
		Usable	= 1169,
		Validate	= 1170,
		//[vV][aA][rR][iI][aA][nN][cC][eE]
		Variance	= 1171,
		//[vV][aA][rR][rR][aA][yY]
		Varray	= 1172,
		//[vV][aA][rR][cC][hH][aA][rR]2
		Varchar2	= 1173,
		//[vV][aA][rR][iI][aA][bB][lL][eE]
		Variable	= 1174,
		//[vV][aA][rR][rR][aA][yY][sS]
		Varrays	= 1175,
		//[vV][eE][rR][sS][iI][oO][nN][sS]
		Versions	= 1176,
		//[vV][iI][rR][tT][uU][aA][lL]
		Virtual	= 1177,
		//[vV][iI][sS][iI][bB][lL][eE]
		Visible	= 1178,
		//[wW][aA][iI][tT]
		Wait	= 1179,
		//[wW][hH][iI][tT][eE][sS][pP][aA][cC][eE]
		Whitespace	= 1180,
		WNDS	= 1181,
		WNPS	= 1182,
		Workerid	= 1183,
		Wrapped	= 1184,
		//[xX][dD][bB]
		Xdb	= 1185,
		XDBURIType	= 1186,
		//[xX][mM][lL]
		Xml	= 1187,
		XmlElement	= 1188,
		XMLIndex	= 1189,
		XmlPi	= 1190,
		XMLSchema	= 1191,
		XMLSequence	= 1192,
		XmlSerialize	= 1193,
		XMLTag	= 1194,
		/// <summary>
		/// XMLType 1195 and Zoned 1196 close the run; OraType carries both codes, as Xmltype and
		/// Zoned.
		/// </summary>
		XMLType	= 1195,
		Zoned	= 1196,
		/// <summary>
		/// LAST is one past Zoned's 1196, the top of the run, so a test such as value &lt; LAST
		/// takes in every code of the run and of the low part but leaves out NoEncrypt at 1198.
		/// </summary>
		LAST	= 1197,
		/// <summary>
		/// NOENCRYPT (the lob encryption option), which the parser names and the list above lacked:
		/// a code after LAST.
		/// </summary>
		NoEncrypt	= 1198,
		//[aA][cC][cC][eE][sS][sS]
		Access	= 3,
		/// <summary>
		/// With Access just above, All opens the part of codes under 649, and the listing order
		/// here is not numeric: Delete 155 precedes Decfloat 144, and Dot 3 follows Deterministic
		/// 163.
		/// </summary>
		All	= 9,
		/// <summary>
		/// ComparisonOperators.Equal and DdlEvents.Alter are both 11, so casting
		/// ComparisonOperators.Equal to Keyword yields Alter.
		/// </summary>
		Alter	= 11,
		/// <summary>
		/// Avg, like Count, Max, Min, Sum, Stddev and Variance, keeps its code in
		/// AggregateFuncKeywords.
		/// </summary>
		Avg	= 33,
		/// <summary>
		/// LengthSemantics pairs Char 67 with Byte 697 from the upper run.
		/// </summary>
		Char	= 67,
		Characters	= 71,
		Check	= 75,
		/// <summary>
		/// Clone 78 is also DatabaseEvents.Clone, while BlobClob.Clob's 77 has no member in this
		/// enum.
		/// </summary>
		Clone	= 78,
		//[cC][lL][uU][sS][tT][eE][rR]
		Cluster	= 80,
		//[cC][oO][lL][uU][mM][nN]
		Column	= 88,
		//[cC][oO][mM][mM][eE][nN][tT]
		Comment	= 92,
		//[cC][oO][mM][mM][iI][tT]
		Commit	= 93,
		/// <summary>
		/// CollectionMethodNoParam, CollectionSubExpr and AggregateFuncKeywords all reuse Count
		/// 118; the Limit 300 that sits beside it in the first two has no member here.
		/// </summary>
		Count	= 118,
		//[cC][rR][eE][aA][tT][eE]
		Create	= 119,
		//[cC][uU][rR][rR][eE][nN][tT]_[uU][sS][eE][rR]
		Current_User	= 131,
		//[dD][aA][tT][eE]
		Date	= 138,
		//[dD][aA][yY][sS]
		Days	= 141,
		//[dD][eE][fF][aA][uU][lL][tT]
		Default	= 147,
		//[dD][eE][lL][eE][tT][eE]
		Delete	= 155,
		Decfloat	= 144,
		//[dD][eE][fF][eE][rR][rR][eE][dD]
		Deferred	= 151,
		//[dD][eE][fF][iI][nN][eE][rR]
		Definer	= 152,
		//[dD][eE][pP][tT][hH]
		Depth	= 158,
		Deterministic	= 163,
		/// <summary>
		/// Dot shares code 3 with Access, so Keyword.Dot == Keyword.Access is true, a switch cannot
		/// list both as cases, and ToString of 3 may print either name;
		/// AccessCreationModification.Access, when cast to Keyword, lands on this shared value.
		/// </summary>
		Dot	= 3,
		//[dD][rR][oO][pP]
		Drop	= 174,
		//[eE][nN][dD]
		End_	= 187,
		//[eE][nN][fF][oO][rR][cC][eE][dD]
		Enforced	= 188,
		//[eE][xX][cC][lL][uU][dD][eE]
		Exclude	= 195,
		//[eE][xX][iI][sS][tT][sS]
		Exists	= 200,
		//[fF][iI][rR][sS][tT]
		First	= 211,
		//[fF][oO][uU][nN][dD]
		Found	= 222,
		//[fF][uU][lL][lL]
		Full	= 224,
		//[gG][lL][oO][bB][aA][lL]
		Global	= 232,
		//[gG][rR][aA][nN][tT]
		Grant	= 235,
		Hash	= 241,
		//[iI][gG][nN][oO][rR][eE]
		Ignore	= 249,
		//[iI][mM][mM][eE][dD][iI][aA][tT][eE]
		Immediate	= 250,
		//[iI][nN][cC][rR][eE][mM][eE][nN][tT]
		Increment	= 256,
		//[kK][eE][eE][pP]
		Keep	= 283,
		//[lL][aA][gG]
		Lag	= 286,
		//[lL][aA][nN][gG][uU][aA][gG][eE]
		Language	= 287,
		//[lL][aA][sS][tT]
		Last	= 289,
		//[lL][eE][aA][dD]
		Lead	= 293,
		//[lL][eE][fF][tT]
		Left	= 296,
		/// <summary>
		/// CDeclarationProperty.Length also uses 297.
		/// </summary>
		Length	= 297,
		//[lL][eE][vV][eE][lL]
		Level	= 298,
		//[lL][oO][cC][aA][lL]
		Local	= 302,
		//[lL][oO][cC][aA][tT][oO][rR]
		Locator	= 306,
		//[lL][oO][gG][oO][nN]
		Logon	= 308,
		/// <summary>
		/// OraType reuses Long 309, and Number 379 below, under the same names.
		/// </summary>
		Long	= 309,
		M	= 312,
		//[mM][aA][sS][tT][eE][rR]
		Master	= 315,
		/// <summary>
		/// AggregateFuncKeywords and AutoMaxNone both use Max with this code, 319.
		/// </summary>
		Max	= 319,
		Min	= 331,
		//[mM][oO][nN][tT][hH][sS]
		Months	= 341,
		//[nN][aA][tT][uU][rR][aA][lL]
		Natural	= 352,
		Nchar	= 353,
		//[nN][eE][wW]
		New	= 359,
		//[nN][eE][xX][tT]
		Next	= 360,
		/// <summary>
		/// Nocache 366 matches CacheNoCache.Nocache, but that enum's Cache 56 has no member here.
		/// </summary>
		Nocache	= 366,
		Nocycle	= 367,
		Nomaxvalue	= 368,
		Nominvalue	= 369,
		/// <summary>
		/// AllDefaultNone, AutoMaxNone, DataNoneMetadata, MetadataNone,
		/// OraCriticalHighLowMediumNone and KeepNoneDefault all share None at 370.
		/// </summary>
		None	= 370,
		Noorder	= 371,
		/// <summary>
		/// AbsentNull and IgnoreErrorNull share Null at 376, but IgnoreErrorNull.Error's 189 has no
		/// member here.
		/// </summary>
		Null	= 376,
		//[nN][uU][lL][lL][iI][fF]
		Nullif	= 377,
		//[nN][uU][mM][bB][eE][rR]
		Number	= 379,
		//[oO][fF][fF]
		Off	= 386,
		//[oO][lL][dD]
		Old	= 388,
		//[oO][rR][dD][eE][rR]
		Order	= 396,
		//[pP][rR][eE][sS][eE][rR][vV][eE]
		Preserve	= 433,
		//[pP][rR][iI][oO][rR]
		Prior	= 435,
		/// <summary>
		/// DmlDdlQuery.Query and ForCompressKeyword.Query use 443, which lies between Qualify 441
		/// and Range 447 and which no member here holds.
		/// </summary>
		Qualify	= 441,
		Range	= 447,
		//[rR][eE][nN][aA][mM][eE]
		Rename	= 460,
		//[rR][eE][tT][uU][rR][nN]
		Return	= 471,
		//[rR][eE][tT][uU][rR][nN][iI][nN][gG]
		Returning	= 473,
		//[rR][eE][vV][eE][rR][sS][eE]
		Reverse	= 475,
		/// <summary>
		/// Revoke 476 lines up with DdlEvents.Revoke; of the DdlEvents codes, only Analyze's 13 has
		/// no member here.
		/// </summary>
		Revoke	= 476,
		//[rR][iI][gG][hH][tT]
		Right	= 477,
		//[rR][oO][wW]
		Row	= 485,
		//[sS][cC][aA][lL][eE]
		Scale	= 490,
		//[sS][eE][sS][sS][iI][oO][nN]
		Session	= 508,
		//[sS][kK][iI][pP]
		Skip	= 515,
		//[sS][tT][aA][tT][eE][mM][eE][nN][tT]
		Statement	= 530,
		//[sS][uU][mM]
		Sum	= 541,
		//[tT][aA][bB][lL][eE]
		Table	= 548,
		//[tT][aA][bB][lL][eE][sS]
		Tables	= 549,
		//[tT][iI][mM][eE][sS][tT][aA][mM][pP]
		Timestamp	= 560,
		//[tT][rR][iI][mM]
		Trim	= 585,
		//[tT][rR][uU][nN][cC][aA][tT][eE]
		Truncate	= 587,
		//[tT][rR][uU][sS][tT][eE][dD]
		Trusted	= 588,
		//[tT][yY][pP][eE]
		Type	= 589,
		//[uU][nN][dD][eE][rR]
		Under	= 594,
		//[uU][nN][iI][qQ][uU][eE]
		Unique	= 597,
		//[uU][pP][dD][aA][tT][eE]
		Update	= 603,
		//[vV][aA][lL][uU][eE]
		Value	= 611,
		//[vV][aA][lL][uU][eE][sS]
		Values	= 612,
		//[wW][iI][tT][hH]
		With	= 631,
		//[wW][iI][tT][hH][oO][uU][tT]
		Without	= 633,
		//[yY][eE][aA][rR][sS]
		Years	= 642,
  }
}

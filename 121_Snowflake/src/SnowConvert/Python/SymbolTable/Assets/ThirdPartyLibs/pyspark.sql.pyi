# PySpark's public pyspark.sql package: as in PySpark, it re-exports the classes its modules declare
# (pyspark.sql.session, .readwriter, .dataframe, .group, .column, .window), whose full names the converter reads.
from pyspark.sql.column import Column
from pyspark.sql.dataframe import DataFrame
from pyspark.sql.group import GroupedData
from pyspark.sql.readwriter import DataFrameReader, DataFrameWriter
from pyspark.sql.session import SparkSession
from pyspark.sql.window import Window, WindowSpec

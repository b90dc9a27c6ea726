# PySpark's public pyspark.sql.session (SparkSession), as its API reference documents it.
from pyspark.sql.dataframe import DataFrame
from pyspark.sql.readwriter import DataFrameReader
from pyspark.context import SparkContext

class SparkSession:
    class Builder:
        def appName(self, name: str) -> SparkSession.Builder: ...
        def master(self, master: str) -> SparkSession.Builder: ...
        def getOrCreate(self) -> SparkSession: ...
    builder: Builder
    read: DataFrameReader
    sparkContext: SparkContext
    def sql(self, sqlQuery: str) -> DataFrame: ...

# PySpark's public pyspark.sql.session (SparkSession), as its API reference documents it.
from pyspark.sql.dataframe import DataFrame
from pyspark.sql.readwriter import DataFrameReader

class SparkSession:
    class Builder:
        def appName(self, name: str) -> SparkSession.Builder: ...
        def getOrCreate(self) -> SparkSession: ...
    builder: Builder
    read: DataFrameReader
    def sql(self, sqlQuery: str) -> DataFrame: ...

/*
 * Extension helpers that tell null apart from the database null marker DBNull.Value, and that read
 * DataRow fields with a fallback value for DBNull.
 */
using System.Data;

namespace WinFormsExtension;

public static class NullChecker {
    public static bool IsDbNull(this object? obj) {
        return obj == DBNull.Value;
    }
    public static bool IsNullOrDbNull(this object? obj) {
        return obj == null || obj == DBNull.Value;
    }

    public static T? ValueOrDefault<T>(this DataRow row, string columnName, T? defaultValue) {
        return !row[columnName].IsDbNull() ? row.Field<T?>(columnName) : defaultValue;
    }
}

// Stand-in for Enterprise Library 5.0's Data Access block: only the members that Program.cs calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase()
        {
            return new Database();
        }
    }

    public class Database
    {
        /// <summary>
        /// In this stub the default connection string is named by the appSettings key
        /// defaultDatabase, unlike Enterprise Library, which takes the default database name from
        /// its dataConfiguration section.
        /// </summary>
        private readonly ConnectionStringSettings _settings =
            ConfigurationManager.ConnectionStrings[ConfigurationManager.AppSettings["defaultDatabase"]];

        public IEnumerable<T> ExecuteSqlStringAccessor<T>(string sql, IRowMapper<T> rowMapper)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory(_settings.ProviderName).CreateConnection())
            {
                connection.ConnectionString = _settings.ConnectionString;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                using (IDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        yield return rowMapper.MapRow(reader);
            }
        }
    }

    public interface IRowMapper<T>
    {
        T MapRow(IDataRecord row);
    }

    public class MapBuilder<T> : IRowMapper<T> where T : new()
    {
        private readonly Dictionary<string, PropertyInfo> _properties = new Dictionary<string, PropertyInfo>();

        public static MapBuilder<T> MapAllProperties()
        {
            MapBuilder<T> builder = new MapBuilder<T>();
            foreach (PropertyInfo property in typeof(T).GetProperties())
                builder._properties[property.Name] = property;
            return builder;
        }

        public MapBuilder<T> MapByName<TMember>(Expression<Func<T, TMember>> property)
        {
            PropertyInfo info = (PropertyInfo)((MemberExpression)property.Body).Member;
            _properties[info.Name] = info;
            return this;
        }

        public MapBuilder<T> DoNotMap<TMember>(Expression<Func<T, TMember>> property)
        {
            _properties.Remove(((MemberExpression)property.Body).Member.Name);
            return this;
        }

        public IRowMapper<T> Build()
        {
            return this;
        }

        public T MapRow(IDataRecord row)
        {
            T item = new T();
            foreach (PropertyInfo property in _properties.Values)
            {
                object value = row[property.Name];
                if (value != DBNull.Value)
                    property.SetValue(item, Convert.ChangeType(value, property.PropertyType));
            }
            return item;
        }
    }
}

/*
 * Reads every row of table T_EntLib from the default database configured for Enterprise Library.
 * It turns each row into an Info object with a row mapper built from rules and prints each
 * object's fields to the console. It then waits for a key press. Info only holds values, and the
 * mapper fills its properties by matching them to column names.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;

namespace TestEntLib5_0InFramework3_5
{
    class Program
    {
        static void Main(string[] args)
        {
            // 创建(EnterpriseLibrary.Data.Pluggable.config)默认数据源 
            Database db = DatabaseFactory.CreateDatabase();
            // Selecting every column lets the mapper find any column whose name matches an Info
            // property.
            string sql = "SELECT * FROM T_EntLib";
            // 创建数据源类型映射构造起（当然，你也可以自己实现IRowMapper）
            IRowMapper<Info> rowMapper =  MapBuilder<Info>.MapAllProperties()
                                                    .MapByName(x=>x.NAME)
                                                    .DoNotMap(x=>x.Email)
                                                    .DoNotMap(x=>x.Birthday)
                                                    .MapByName(x=>x.Email)
                                                    .Build();
            
            // 使用框架上层扩展方法
            IEnumerable<Info> User = db.ExecuteSqlStringAccessor<Info>(sql, rowMapper);

            foreach (Info item in User)
            {
                Console.WriteLine("ID={0},Name:{1},Birthday:{2},Email:{3}", item.Id, item.NAME,item.Birthday,item.Email);
            }
            // This keeps the console window open until a key is pressed.
            Console.ReadKey();
        }
    }

    public class Info
    {
        private int _Id;

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _NAME;

        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }

        private string _email;

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        private DateTime _Birthday;

        public DateTime Birthday
        {
            get { return _Birthday; }
            set { _Birthday = value; }
        }
    }
}

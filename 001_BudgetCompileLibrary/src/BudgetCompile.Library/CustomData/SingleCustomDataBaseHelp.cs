/*
 * Keeps one SingleCustomDataBase, with a Persons list and a Materials list, in a static field
 * shared by every method. Load fills that field from a file next to the executable through
 * SaveLoadObj, and Save writes it back there. GetDataBase and ExportDataBase import from and
 * export to a path the user chooses, and report the outcome in message boxes. The add, modify and
 * delete methods change the lists in memory and set IsNeedSave, which only a successful Save
 * clears. Load, or any call that creates the database, must come before the methods that read
 * _singleDatabase.Persons or _singleDatabase.Materials directly, because those methods do not
 * check it for null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows;

using BudgetCompile.Library.Help;

namespace BudgetCompile.Library
{
    /// <summary>
    /// 单机自定义库程序，区分服务器数据库
    /// </summary>
    [Serializable]
    public class SingleCustomDataBaseHelp
    {
        /// <summary>
        /// Null until Load, GetPersonList, GetCustomMaterialList, AddPerson, AddCustomMaterial or
        /// GetDataBase sets it.
        /// </summary>
        static SingleCustomDataBase _singleDatabase;
        /// <summary>
        /// Set to true by each add, modify and delete, and set back to false only when Save
        /// succeeds.
        /// </summary>
        public static bool IsNeedSave = false;
        /// <summary>
        /// Fixed path of the working database file: the application's startup folder combined with
        /// the file name.
        /// </summary>
        private static string SingleDataBasePath = System.IO.Path.Combine(Application.StartupPath, "SingleDataBase.cgsdb");

        /// <summary>
        ///根据指定文件地址，加载数据库
        /// </summary>
        /// <param name="filepath">加载地址</param>
        /// <returns></returns>
        public static bool GetDataBase(string filepath,int whichDataBase)
        {
            // If the file holds an object that is not a SingleCustomDataBase, the cast throws
            // InvalidCastException, and the catch below shows it as an import failure.
            try
            {
                //如果指定文件为空，则返回
                SingleCustomDataBase loadtemp = (SingleCustomDataBase)(SaveLoadObj.LoadObjFromLocal(filepath));
                if (loadtemp == null)
                {
                    MessageBox.Show("文件损坏，无法导入自定义数据库！", "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                //如果当前加载的已经为空，则新建
                if (_singleDatabase == null)
                {
                    _singleDatabase = new SingleCustomDataBase();
                }
                // 1 replaces only the persons and 2 replaces only the materials, each only if the
                // imported list is not empty. 0 replaces the whole database as it was loaded, and
                // its lists are not given empty defaults the way Load gives them. Any other value
                // replaces nothing, but the code still saves and reports success.
                if (whichDataBase == 1)
                {
                    if (loadtemp.Persons == null || loadtemp.Persons.Count == 0)
                    {
                        MessageBox.Show("自定义人员数据库为空！", "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    _singleDatabase.Persons = loadtemp.Persons;
                }
                else if (whichDataBase == 2)
                {
                    if (loadtemp.Materials == null || loadtemp.Materials.Count == 0)
                    {
                        MessageBox.Show("自定义材料数据库为空！", "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    _singleDatabase.Materials = loadtemp.Materials;
                }
                else if (whichDataBase == 0)
                {
                    _singleDatabase = loadtemp;
                }
                //保存
                if (Save())
                {
                    MessageBox.Show("导入自定义库成功!", "成功提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("导入自定义库失败!", "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                 MessageBox.Show("导入自定义库失败!" + ex.Message, "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                 return false;
            }
        }

        public static bool ExportDataBase(string filepath)
        {
            try
            {
                if (_singleDatabase == null)
                {
                    MessageBox.Show("自定义库为空，无法导出!", "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // Writes the database as it is in memory to the chosen path. IsNeedSave is left as
                // it is, because the working file has not been updated.
                if (SaveLoadObj.SaveObjToLocal(_singleDatabase, filepath, false))
                {
                    MessageBox.Show("导出自定义库成功!", "成功提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("导出自定义库失败!", "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("导出自定义库失败!" + ex.Message, "失败提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }
        /// <summary>
        /// 保存自定义数据库
        /// </summary>
        /// <returns></returns>
        public static bool Save()
        {
            try
            {
                if (_singleDatabase == null)
                {
                    return false;
                }
                // The working file is always the target. The third argument is passed as false
                // here, the same as in ExportDataBase.
                if (!SaveLoadObj.SaveObjToLocal(_singleDatabase, SingleDataBasePath, false))
                {
                    return false;
                }
                IsNeedSave = false;
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 加载自定义数据库
        /// </summary>
        public static void Load()
        {
            try
            {
                // Load replaces whatever is in memory, and any change not yet saved is lost.
                _singleDatabase = (SingleCustomDataBase)(SaveLoadObj.LoadObjFromLocal(SingleDataBasePath));
                // A missing or empty result becomes a fresh database with two empty lists, so
                // later calls can use Persons and Materials without checking for null.
                if (_singleDatabase == null)
                {
                    _singleDatabase = new SingleCustomDataBase();
                }
                if (_singleDatabase.Persons == null)
                {
                    _singleDatabase.Persons = new List<Person>();
                }
                if (_singleDatabase.Materials == null)
                {
                    _singleDatabase.Materials = new List<CustomMaterial>();
                }
                // Reads Age for each person whose Birthday is empty. The value is not stored here.
                foreach (Person pt in _singleDatabase.Persons)
                {
                    if (String.IsNullOrEmpty(pt.Birthday))
                    {
                        int age = pt.Age;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike Save, Load passes the failure on to the caller, with the original
                // exception kept as the inner exception.
                throw new Exception("加载自定义库失败," + ex.Message, ex);
            }
        }
        #region  单机自定义人员库
        /// <summary>
        /// Returns the stored list itself, not a copy, so changes the caller makes do not set
        /// IsNeedSave.
        /// </summary>
        public static List<Person> GetSingleCustomPersons()
        {
            return _singleDatabase.Persons;
        }

        /// <summary>
        /// Expects four columns in this order: name, birthday, work unit, duty name, which is the
        /// layout ExportPersonToTable produces. Each accepted row is added and removed from dt, so
        /// dt ends up holding only the rejected rows. The method returns how many rows were
        /// accepted. Example: with five rows where rows 1 and 3 fail, it returns 3 and dt keeps 2
        /// rows.
        /// </summary>
        public static int savePersons(DataTable dt)
        {
            try
            {
                int addnum = 0;
                // A null table or a table with no rows returns 0 without touching the database.
                if (dt == null || dt.Rows.Count == 0)
                {
                    return addnum;
                }
                List<Person> list = _singleDatabase.Persons;
                // The loop runs from the last row back to the first, so removing row i does not
                // shift rows that are still to be read. The rows are therefore added in reverse
                // order: of valid rows A, B and C, C gets the lowest new id.
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    // A DBNull cell becomes an empty string through ToString, so it counts as
                    // missing.
                    if (!string.IsNullOrEmpty(dt.Rows[i][0].ToString()) && !string.IsNullOrEmpty(dt.Rows[i][1].ToString())
                       && !string.IsNullOrEmpty(dt.Rows[i][2].ToString())  && !string.IsNullOrEmpty(dt.Rows[i][3].ToString()))
                    {
                        string name = dt.Rows[i][0].ToString();
                        string birthday = dt.Rows[i][1].ToString();
                        string sworkunit = dt.Rows[i][2].ToString();
                        string sduty = dt.Rows[i][3].ToString();
                        // The duty name must pass DutyList.CheckDuty. It is then stored as the
                        // code from DutyList.GetCodeFromName, not as the name.
                        if (DutyList.CheckDuty(sduty))
                        {
                            Person pp = Person.NewPerson();
                            pp.Name = name;
                            pp.Birthday = birthday;
                            pp.WorkUnit = sworkunit;
                            pp.Duty = DutyList.GetCodeFromName(sduty);
                            if (pp.IsValid)
                            {
                                AddPerson(pp);
                                addnum++;
                                dt.Rows.Remove(dt.Rows[i]);
                            }
                        }
                    }
                }
                return addnum;
            }
            catch (Exception ex)
            {
                // Any exception, for example a table with fewer than four columns, is rethrown as
                // a header mismatch with the cause kept as the inner exception.
                throw new Exception("表头不符合,操作失败!", ex);
            }
        }
        public static DataTable ExportPersonToTable()
        {
            DataTable datatable = new DataTable();
            datatable.Columns.Add("Name", typeof(string));
            datatable.Columns.Add("Birthday", typeof(string));
            datatable.Columns.Add("Unit", typeof(string));
            datatable.Columns.Add("Duty", typeof(string));
            List<Person> list = _singleDatabase.Persons;
            if (list == null || list.Count == 0)
            {
                return datatable;
            }
            foreach (Person pt in list)
            {
                DataRow row = datatable.NewRow();
                row[0] = pt.Name;
                row[1] = pt.Birthday;
                row[2] = pt.WorkUnit;
                // The stored duty code is turned back into its name, so the table can be fed back
                // to savePersons.
                row[3] = DutyList.GetNameFromCode(pt.Duty);
                datatable.Rows.Add(row);
            }
            return datatable;
        }

        public static List<PersonInfo> GetPersonList()
        {
            if (_singleDatabase == null)
            {
                Load();
            }
            // Returns null, not an empty list, when there are no persons.
            if (_singleDatabase == null || _singleDatabase.Persons == null || _singleDatabase.Persons.Count == 0)
            {
                return null;
            }
            List<PersonInfo> templist = new List<PersonInfo>();
            PersonInfo tempps;
            foreach (Person psobj in _singleDatabase.Persons)
            {
                // Builds a light summary of each person from Id, Name and WorkUnit. The fourth
                // argument is always 0.
                tempps = new PersonInfo(psobj.Id, psobj.Name, psobj.WorkUnit, 0);
                templist.Add(tempps);
            }
            return templist;
        }

        public static void AddPerson(Person ps)
        {
            if (_singleDatabase == null)
            {
                _singleDatabase = new SingleCustomDataBase();
            }
            if (_singleDatabase.Persons == null)
            {
                _singleDatabase.Persons = new List<Person>();
            }
            try
            {
                // maxid ends up one more than the largest non-negative Id, or 0 when the list is
                // empty. Example: ids 3, 1, 7 give 0→4, then 4 is not ≤ 1, then 4→8, so the result
                // is 8. After the largest id is deleted, that id can be given out again.
                int maxid = 0;
                foreach (Person pstmp in _singleDatabase.Persons)
                {
                    if (maxid <= pstmp.Id)
                    {
                        maxid = pstmp.Id + 1;
                    }
                }
                ps.SetID(maxid);
                // A new timestamp is taken here. ModifyPerson copies the timestamp from its
                // argument instead of creating one.
                ps.Timestamp = MyTimestamp.getTimestamp();
                _singleDatabase.Persons.Add(ps);
                IsNeedSave = true;
            }
            catch (Exception e)
            {
            }
        }

        public static Person FindPerson(int id)
        {
            if (_singleDatabase == null || _singleDatabase.Persons == null || _singleDatabase.Persons.Count == 0)
            {
                return null;
            }
            // Returns the first person whose Id matches, or null if there is none.
            return _singleDatabase.Persons.Find(cdt => cdt.Id.Equals(id));
        }

        public static bool ModifyPerson(Person newps)
        {
            if (newps == null)
            {
                return false;
            }
            // The stored person is found by Id. Its fields are overwritten in place, and the Id
            // itself is never changed.
            Person ps = _singleDatabase.Persons.Find(cdt => cdt.Id.Equals(newps.Id));
            if (ps == null)
            {
                return false;
            }
            try
            {
                ps.Name = newps.Name;
                ps.Birthday = newps.Birthday;
                ps.Code = newps.Code;
                ps.Sex = newps.Sex;
                ps.WorkUnit = newps.WorkUnit;
                ps.Duty = newps.Duty;
                ps.Timestamp = newps.Timestamp;
                ps.IsFanPin = newps.IsFanPin;
                IsNeedSave = true;
            }
            catch (Exception e)
            {
            }
            return true;
        }

        public static bool DelPerson(Person newps)
        {
            if (newps == null)
            {
                return false;
            }
            // The match is by Id, not by reference, so a copy with the same Id removes the stored
            // instance.
            Person ps = _singleDatabase.Persons.Find(cdt => cdt.Id.Equals(newps.Id));
            if (ps == null)
            {
                return false;
            }
            try
            {
                _singleDatabase.Persons.Remove(ps);
                IsNeedSave = true;
            }
            catch (Exception e)
            {
            }
            return true;
        }
        #endregion

        #region  单机自定义材料库
        public static List<CustomMaterial> GetSingleCustomMaterials()
        {
            return _singleDatabase.Materials;
        }

        public static int saveMaterials(DataTable dt)
        {
            try
            {
                int addnum = 0;
                if (dt == null || dt.Rows.Count == 0)
                {
                    return addnum;
                }
                // Same approach as savePersons: the columns are classify, name, units, price; the
                // loop runs backwards; and each accepted row is removed from dt.
                List<CustomMaterial> list = _singleDatabase.Materials;
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(dt.Rows[i][0].ToString()) && !string.IsNullOrEmpty(dt.Rows[i][1].ToString())
                        && !string.IsNullOrEmpty(dt.Rows[i][2].ToString()) && !string.IsNullOrEmpty(dt.Rows[i][3].ToString()))
                    {
                        string classify = dt.Rows[i][0].ToString();
                        // The classify value is checked with
                        // CheckDataHelper.CheckCustomMaterialClassify before the other fields are
                        // read.
                        if (CheckDataHelper.CheckCustomMaterialClassify(classify))
                        {
                            string name = dt.Rows[i][1].ToString();
                            string units = dt.Rows[i][2].ToString();
                            decimal price = 0;
                            // A price that cannot be converted, using the current culture's number
                            // format, becomes 0 instead of rejecting the row.
                            try
                            {
                                price = Convert.ToDecimal(dt.Rows[i][3].ToString());
                            }
                            catch { }
                            CustomMaterial pp = CustomMaterial.NewCustomMaterial();
                            pp.Classify = classify;
                            pp.Name = name;
                            pp.MeasurementUnits = units;
                            pp.Price = price;
                            if (pp.IsValid)
                            {
                                AddCustomMaterial(pp);
                                addnum++;
                                dt.Rows.Remove(dt.Rows[i]);
                            }
                        }
                    }
                }
                return addnum;
            }
            catch (Exception ex)
            {
                throw new Exception("表头不符合,操作失败!", ex);
            }
        }
        public static DataTable ExportMaterialToTable()
        {
            DataTable datatable = new DataTable();
            datatable.Columns.Add("Classify", typeof(string));
            datatable.Columns.Add("Name", typeof(string));
            datatable.Columns.Add("MeasurementUnits", typeof(string));
            // Price is typed as decimal, unlike the string columns in the person export.
            datatable.Columns.Add("Price", typeof(decimal));
            List<CustomMaterial> list = _singleDatabase.Materials;
            if (list == null || list.Count == 0)
            {
                return datatable;
            }
            foreach (CustomMaterial pt in list)
            {
                DataRow row = datatable.NewRow();
                row[0] = pt.Classify;
                row[1] = pt.Name;
                row[2] = pt.MeasurementUnits;
                row[3] = pt.Price;
                datatable.Rows.Add(row);
            }
            return datatable;
        }

        public static List<CustomMaterialInfo> GetCustomMaterialList()
        {
            if (_singleDatabase == null)
            {
                Load();
            }
            if (_singleDatabase == null || _singleDatabase.Materials == null || _singleDatabase.Materials.Count == 0)
            {
                return null;
            }
            List<CustomMaterialInfo> templist = new List<CustomMaterialInfo>();
            CustomMaterialInfo tempps;
            foreach (CustomMaterial psobj in _singleDatabase.Materials)
            {
                // Each summary carries only Id, Name and Classify.
                tempps = new CustomMaterialInfo(psobj.Id, psobj.Name, psobj.Classify);
                templist.Add(tempps);
            }
            return templist;
        }

        public static void AddCustomMaterial(CustomMaterial ps)
        {
            if (_singleDatabase == null)
            {
                _singleDatabase = new SingleCustomDataBase();
            }
            if (_singleDatabase.Materials == null)
            {
                _singleDatabase.Materials = new List<CustomMaterial>();
            }
            try
            {
                // Gives new ids the same way AddPerson does: one more than the largest
                // non-negative Id among the materials.
                int maxid = 0;
                foreach (CustomMaterial pstmp in _singleDatabase.Materials)
                {
                    if (maxid <= pstmp.Id)
                    {
                        maxid = pstmp.Id + 1;
                    }
                }
                ps.SetID(maxid);
                ps.Timestamp = MyTimestamp.getTimestamp();
                _singleDatabase.Materials.Add(ps);
                IsNeedSave = true;
            }
            catch (Exception e)
            {
            }
        }

        public static CustomMaterial FindCustomMaterial(int id)
        {
            if (_singleDatabase == null || _singleDatabase.Materials == null || _singleDatabase.Materials.Count == 0)
            {
                return null;
            }
            return _singleDatabase.Materials.Find(cdt => cdt.Id.Equals(id));
        }

        public static bool ModifyCustomMaterial(CustomMaterial newps)
        {
            if (newps == null)
            {
                return false;
            }
            // Found by Id and updated in place. EcoClassId and Sequence are copied here, although
            // saveMaterials never sets them.
            CustomMaterial ps = _singleDatabase.Materials.Find(cdt => cdt.Id.Equals(newps.Id));
            if (ps == null)
            {
                return false;
            }
            try
            {
                ps.Name = newps.Name;
                ps.Classify = newps.Classify;
                ps.EcoClassId = newps.EcoClassId;
                ps.MeasurementUnits = newps.MeasurementUnits;
                ps.Price = newps.Price;
                ps.Sequence = newps.Sequence;
                ps.Timestamp = newps.Timestamp;
                IsNeedSave = true;
            }
            catch (Exception e)
            {
            }
            return true;
        }

        public static bool DelCustomMaterial(CustomMaterial newps)
        {
            if (newps == null)
            {
                return false;
            }
            // Matches by Id, as DelPerson does.
            CustomMaterial ps = _singleDatabase.Materials.Find(cdt => cdt.Id.Equals(newps.Id));
            if (ps == null)
            {
                return false;
            }
            try
            {
                _singleDatabase.Materials.Remove(ps);
                IsNeedSave = true;
            }
            catch (Exception e)
            {
            }
            return true;
        }
        #endregion

        public static void InputPersonDBCheck(DataTable dt)
        {
            if (dt == null)
            {
                return;
            }
            int count = dt.Rows.Count;
        }
    }
}

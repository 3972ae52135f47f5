/*
 * Stores a client PC's drive details and performance counters, which arrive as encrypted strings
 * in the inherited PerformanceTracker properties. Each value is decrypted and converted to its
 * column type. Each drive is inserted into or updated in SM_DISKINFO and saved on its own. The
 * usage counters then go to SM_DISK_USAGE, but only if the last drive save changed rows. The
 * caller must fill client_pc_name and Ready_Drive_Info before calling. The result is the last
 * SaveChanges count, or -999 after logging any exception.
 */
using apiSmartLanvetia.Models.EF;
using System;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Data.Entity.Migrations;

namespace apiSmartLanvetia.Models.BLL
{
    public partial class BLLPC_DETAILS : PerformanceTracker
    {
        /// <summary>
        /// Returns the row count of the final SaveChanges. For example, with two new drives and no
        /// usage row, each drive save returns 1, so the usage block runs and its insert returns 1.
        /// </summary>
        public int AddClientPCUsage()
        {
            // Stays 0 when Ready_Drive_Info is empty, because the usage block is then skipped and
            // 0 is returned.
            int resultID = 0;
            try
            {
                using (LanvetiaEntities context = new LanvetiaEntities())
                {
                    SM_DISKINFO objinfo = new SM_DISKINFO();
                    SM_DISK_USAGE objusage = new SM_DISK_USAGE();
                    long pcid = 0;
                    // Overwrites the property with its decrypted text, so the lookup below and any
                    // later reader see the plain name.
                    client_pc_name = CommonClass.Decrypt(client_pc_name);
                    // SingleOrDefault throws if two clients share the name, and with no match
                    // objpc is null and the next line throws; both cases end in the catch with
                    // -999.
                    var objpc = context.SM_CLIENT_PC.Where(a => a.CLIENT_NAME == client_pc_name).SingleOrDefault();
                    pcid = objpc.CLIENT_ID;
                    #region PCFREESPACE
                    for (int i = 0; i < Ready_Drive_Info.Count; i++)
                    {
                        var obj = Ready_Drive_Info[i];
                        // A new entity for each drive, so the row loaded for the previous drive is
                        // not reused for this one.
                        objinfo = new SM_DISKINFO();
                        objinfo.NAME = CommonClass.Decrypt(obj.Name);
                        // A drive is identified by its decrypted name together with the PC id, so
                        // the same name on another PC is a separate row.
                        var checkifexists = context.SM_DISKINFO.Where(a => a.NAME == objinfo.NAME && a.FK_CLIENT_PC == pcid).FirstOrDefault();
                        if (checkifexists != null)
                        {
                            objinfo = checkifexists;
                        }
                       
                        // The decrypted text must parse as a decimal, or the whole call returns
                        // -999. Drives saved earlier in the loop stay saved because each one has
                        // its own SaveChanges.
                        objinfo.AVAILABLEFREESPACE = Convert.ToDecimal(CommonClass.Decrypt(obj.AvailableFreeSpace));
                        objinfo.DRIVEFORMAT = CommonClass.Decrypt(obj.DriveFormat);
                        objinfo.DRIVETYPE = CommonClass.Decrypt(obj.DriveType);
                        objinfo.FK_CLIENT_PC = pcid;
                        objinfo.ROOTDIRECTORY = CommonClass.Decrypt(obj.RootDirectory);
                        objinfo.TOTALFREESPACE = Convert.ToDecimal(CommonClass.Decrypt(obj.TotalFreeSpace));
                        objinfo.TOTALSIZE = Convert.ToDecimal(CommonClass.Decrypt(obj.TotalSize));
                        objinfo.VOLUMELABEL = CommonClass.Decrypt(obj.VolumeLabel);
                        if (checkifexists != null)
                        {
                            objinfo.UPDATED_DATE = DateTime.Now;
                            // Marking the entity Modified writes every column. Excluding
                            // CREATE_DATE keeps the stored creation time while UPDATED_DATE takes
                            // the new one.
                            context.Entry(objinfo).State = System.Data.Entity.EntityState.Modified;
                            context.Entry(objinfo).Property(x => x.CREATE_DATE).IsModified = false;
                            context.SM_DISKINFO.AddOrUpdate(checkifexists);
                            // Saving inside the loop means resultID only reflects the latest
                            // drive.
                            resultID = context.SaveChanges();
                        }
                        else
                        {
                            objinfo.CREATE_DATE = DateTime.Now;
                            context.SM_DISKINFO.Add(objinfo);
                            resultID = context.SaveChanges();
                        }
                    }
                    #endregion
                    #region PERFORMANCETRACKER
                    // Usage is stored only when the last drive save changed at least one row.
                    if (resultID > 0)
                    {
                        // The PC's first usage row is reused, so each PC keeps one current
                        // snapshot rather than a history.
                        var checkifexists = context.SM_DISK_USAGE.Where(k => k.FK_CLIENT_PC == pcid).FirstOrDefault();
                        if (checkifexists != null)
                        {
                            objusage = checkifexists;
                        }
                        
                        objusage.AVAILABLE_RAM = Convert.ToDouble(CommonClass.Decrypt(Available_RAM));
                        objusage.AVG_DISKREAD_PERSEC = Convert.ToDouble(CommonClass.Decrypt(Avg_DiskRead_PerSec));
                        objusage.AVG_DISKWRITE_PERSEC = Convert.ToDouble(CommonClass.Decrypt(Avg_DiskWrite_PerSec));
                        // The flags must decrypt to "True" or "False" (any case), or
                        // Convert.ToBoolean throws.
                        objusage.CPU_PERFORMING_CRITICAL = Convert.ToBoolean(CommonClass.Decrypt(CPU_Performing_Critical));
                        objusage.CURRENT_CPU_USAGE = Convert.ToDouble(CommonClass.Decrypt(Current_CPU_Usage));
                        objusage.DISKREAD_BYTESPERSEC = Convert.ToDouble(CommonClass.Decrypt(DiskRead_BytesPerSec));
                        objusage.DISKWRITE_BYTESPERSEC = Convert.ToDouble(CommonClass.Decrypt(DiskWrite_BytesPerSec));
                        objusage.FK_CLIENT_PC = pcid;
                        objusage.PERCENT_RAM_USED = Convert.ToDouble(CommonClass.Decrypt(Percent_RAM_Used));
                        objusage.RAM_PERFORMING_CRITICAL = Convert.ToBoolean(CommonClass.Decrypt(RAM_Performing_Critical));
                        objusage.RAM_USED = Convert.ToDouble(CommonClass.Decrypt(RAM_Used));
                        objusage.SYSTEMCALLS_BYCPU_PERSEC = Convert.ToDouble(CommonClass.Decrypt(SystemCalls_ByCPU_PerSec));
                        objusage.SYSTEM_PERFORMING_CRITICAL = Convert.ToBoolean(CommonClass.Decrypt(System_Performing_Critical));
                        objusage.TOTAL_SYS_RAM_IN_BYTES = Convert.ToDouble(CommonClass.Decrypt(Total_SYS_RAM_In_Bytes));
                        objusage.TOTAL_SYS_RAM_IN_MB = Convert.ToDouble(CommonClass.Decrypt(Total_SYS_RAM_In_MB));
                        if (checkifexists != null )
                        {
                            context.Entry(objusage).State = System.Data.Entity.EntityState.Modified;
                            context.Entry(objusage).Property(x => x.CREATE_DATE).IsModified = false;
                            objusage.UPDATED_DATE = DateTime.Now;
                            context.SM_DISK_USAGE.AddOrUpdate(objusage);
                            resultID = context.SaveChanges();
                        }
                        else
                        {
                            objusage.CREATE_DATE = DateTime.Now;
                            context.SM_DISK_USAGE.Add(objusage);
                            resultID = context.SaveChanges();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                resultID = -999;
                // The log folder is RelativeSearchPath cut after its last backslash; for example,
                // "C:\site\bin" gives "C:\site\". The message names this method and its declaring
                // type.
                CommonClass.CreateErrorLog(AppDomain.CurrentDomain.RelativeSearchPath.Substring(0, AppDomain.CurrentDomain.RelativeSearchPath.LastIndexOf("\\") + 1), e.Message.ToString() + " Method:AddClientPCUsage", MethodBase.GetCurrentMethod().DeclaringType.ToString());
            }
            return resultID;
        }
    }
}

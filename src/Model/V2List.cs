/*
 * Scene library kept in two tables through ASSQL. v2list holds folders (id, name, type), and
 * v2scene links each scene directory path to a folder and a type. getInstance is where six fixed
 * folders are seeded: 相机, 相机备份 and 未分类 for each of the types 图片 and 视频. Scene lists skip rows
 * whose directory no longer exists, and deleting a scene also removes its directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CSFunction;
using calvaLio.VR;

namespace calvaLio.Model
{
    /// <summary>
    /// V2场景库：文件夹（v2list表）和归入文件夹的场景（v2scene表，场景文件在其目录中）
    /// </summary>
    public class V2List
    {
        /// <summary>
        /// The fixed ids 1 to 6 make these the same rows on every start; folders from addFolder get
        /// a GUID id instead.
        /// </summary>
        public static readonly V2ListObj DefaultPictureFolder = new V2ListObj { id = "1", name = "相机", type = "图片" };
        public static readonly V2ListObj DefaultBackupCameraFolder = new V2ListObj { id = "2", name = "相机备份", type = "图片" };
        public static readonly V2ListObj DefaultPictureUnclassFolder = new V2ListObj { id = "3", name = "未分类", type = "图片" };
        public static readonly V2ListObj DefaultVideoFolder = new V2ListObj { id = "4", name = "相机", type = "视频" };
        public static readonly V2ListObj DefaultVideoBackupCameraFolder = new V2ListObj { id = "5", name = "相机备份", type = "视频" };
        public static readonly V2ListObj DefaultVideoUnclassFolder = new V2ListObj { id = "6", name = "未分类", type = "视频" };

        /// <summary>
        /// Created by the first getInstance call, which also seeds the default folders.
        /// </summary>
        private static V2List instance;

        public static V2List getInstance()
        {
            if (instance == null)
            {
                foreach (V2ListObj o in new V2ListObj[] { DefaultPictureFolder, DefaultBackupCameraFolder, DefaultPictureUnclassFolder, DefaultVideoFolder, DefaultVideoBackupCameraFolder, DefaultVideoUnclassFolder })
                {
                    // SQLite's insert or ignore drops a row that breaks a constraint instead of
                    // failing, so seeding can run on every start.
                    ASSQL.ExecuteSql("insert or ignore into v2list(id,name,type) values(@p0,@p1,@p2)", o.id, o.name, o.type);
                }
                instance = new V2List();
            }
            return instance;
        }

        public List<V2ListObj> getList(string type)
        {
            List<V2ListObj> list = new List<V2ListObj>();
            // rowid order follows the order in which rows were appended.
            foreach (DataRow r in ASSQL.Query("select id,name,type from v2list where type=@p0 order by rowid", type).Tables[0].Rows)
            {
                list.Add(new V2ListObj { id = r["id"].ToString(), name = r["name"].ToString(), type = r["type"].ToString() });
            }
            return list;
        }

        public void addFolder(string name, string type)
        {
            // The "N" format gives 32 hex digits with no hyphens.
            ASSQL.ExecuteSql("insert into v2list(id,name,type) values(@p0,@p1,@p2)", Guid.NewGuid().ToString("N"), name, type);
        }

        public void delInList(string id)
        {
            // Only the folder row is deleted; v2scene rows with this list_id are not touched here.
            ASSQL.ExecuteSql("delete from v2list where id=@p0", id);
        }

        public int getV2SceneCount(string id, string type)
        {
            // count(*) always returns one row, so Rows[0][0] exists even for an empty folder.
            return Convert.ToInt32(ASSQL.Query("select count(*) from v2scene where list_id=@p0 and type=@p1", id, type).Tables[0].Rows[0][0]);
        }

        public List<V2Scene> getV2SceneList(string id, string type)
        {
            // A size of -1 with offset 0 becomes SQLite "limit -1", which returns every row.
            return getV2SceneList(id, type, 0, -1);
        }

        /// <summary>
        /// 第page页（从0起）的场景，新加入的在前；size为-1时取全部
        /// </summary>
        public List<V2Scene> getV2SceneList(string id, string type, int page, int size)
        {
            List<V2Scene> list = new List<V2Scene>();
            // Example: page 2 with size 20 gives limit 20 offset 40, which is rows 41–60, newest
            // first; size -1 gives limit -1 offset 0.
            DataTable dt = ASSQL.Query("select id,path from v2scene where list_id=@p0 and type=@p1 order by rowid desc limit @p2 offset @p3", id, type, size, size < 0 ? 0 : page * size).Tables[0];
            foreach (DataRow r in dt.Rows)
            {
                // Rows whose directory is gone stay in the table, so a page can hold fewer than
                // size scenes and getV2SceneCount can be larger than the number listed.
                if (!Directory.Exists(r["path"].ToString())) continue;
                // Trailing backslashes are removed before V2Scene receives the path.
                V2Scene scene = new V2Scene(r["path"].ToString().TrimEnd('\\'));
                scene.ID = r["id"].ToString();
                list.Add(scene);
            }
            return list;
        }

        /// <summary>
        /// 把场景归入文件夹：已在库中的场景换到该文件夹，否则新增
        /// </summary>
        public void addV2Scene(string folderId, V2Scene scene)
        {
            // An empty ID means the scene did not come from the table and is inserted; a known ID
            // is only moved to the new folder.
            if (scene.ID != "" && ASSQL.Exists("select count(*) from v2scene where id=@p0", scene.ID))
            {
                moveV2Scene(scene.ID, folderId);
                return;
            }
            // The new id is written back to scene, so a later call for the same object moves it
            // instead of inserting it again.
            scene.ID = Guid.NewGuid().ToString("N");
            ASSQL.ExecuteSql("insert into v2scene(id,list_id,path,type) values(@p0,@p1,@p2,@p3)", scene.ID, folderId, scene.getPATH_LOCAL(), scene.type);
        }

        public void moveV2Scene(string sceneId, string folderId)
        {
            ASSQL.ExecuteSql("update v2scene set list_id=@p1 where id=@p0", sceneId, folderId);
        }

        /// <summary>
        /// 从库中删除场景及其目录
        /// </summary>
        public void delV2Scene(string id)
        {
            // The path is read before the row is deleted, because the directory is removed
            // afterwards.
            DataTable dt = ASSQL.Query("select path from v2scene where id=@p0", id).Tables[0];
            ASSQL.ExecuteSql("delete from v2scene where id=@p0", id);
            if (dt.Rows.Count > 0 && Directory.Exists(dt.Rows[0][0].ToString()))
            {
                FileHelper.delectDir(dt.Rows[0][0].ToString());
            }
        }

        /// <summary>
        /// 场景名称写入其目录的NAME_PROJECT
        /// </summary>
        public void updateName(V2Scene scene)
        {
            // Deleting first leaves only fileName in NAME_PROJECT, whatever filePutContet does
            // with an existing file.
            FileHelper.del(scene.getPATH_LOCAL() + AppConfig.NAME_PROJECT);
            FileHelper.filePutContet(scene.getPATH_LOCAL() + AppConfig.NAME_PROJECT, scene.fileName);
        }
    }
}

/*
 * Keeps the most recently used project paths, newest first, in one ObservableCollection. The
 * collection is loaded lazily from a JSON file the first time RecentlyProjectInfoList is read. Add
 * goes through that property, so the file is loaded before any change, and afterwards Add rewrites
 * the whole file. A missing, unreadable or malformed file yields an empty list, and write failures
 * are only logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using NLog;

namespace QI4A
{
    /// <summary>
    /// 최근에 연 프로젝트 (시작 창의 목록)
    /// </summary>
    public class RecentlyProjectInfo
    {
        public string Path { get; set; }
        public DateTime LastOpened { get; set; }
    }

    /// <summary>
    /// 최근 프로젝트 목록을 관리하고 AppData의 작은 파일에 보관합니다.
    /// </summary>
    public static class RecentlyProjectManager
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        public const int MAX_COUNT = 10;
        /// <summary>
        /// Changing this after the list has been loaded does not reload it; the new path only
        /// affects later saves.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(ConfigManager.GetAppDataPath(), "RecentlyProjects.json");

        private static ObservableCollection<RecentlyProjectInfo> list;

        public static ObservableCollection<RecentlyProjectInfo> RecentlyProjectInfoList
        {
            get
            {
                // Loaded once; later calls return the cached collection, so anything bound to it
                // sees the inserts and removals Add makes.
                if (list == null)
                    list = new ObservableCollection<RecentlyProjectInfo>(load());
                return list;
            }
        }

        // 프로젝트를 열거나 저장할 때 목록 맨 위에 올립니다.
        public static void Add(string projectPath)
        {
            // Normalizing to a full path and comparing case-insensitively makes a relative path
            // and a differently cased absolute path count as one project. For example, adding
            // "c:\Work\a" removes an existing "C:\work\A" entry before inserting at the top.
            string fullPath = Path.GetFullPath(projectPath);
            var items = RecentlyProjectInfoList;

            // ToList takes the matches first, because removing from the collection while Where is
            // still enumerating it would throw.
            foreach (var old in items.Where(x => string.Equals(x.Path, fullPath, StringComparison.OrdinalIgnoreCase)).ToList())
                items.Remove(old);

            items.Insert(0, new RecentlyProjectInfo { Path = fullPath, LastOpened = DateTime.Now });
            // With MAX_COUNT 10, inserting an eleventh distinct path drops the oldest entry from
            // the bottom.
            while (items.Count > MAX_COUNT)
                items.RemoveAt(items.Count - 1);

            save();
        }

        private static IEnumerable<RecentlyProjectInfo> load()
        {
            try
            {
                if (File.Exists(FilePath))
                    return JsonConvert.DeserializeObject<List<RecentlyProjectInfo>>(File.ReadAllText(FilePath)) ?? new List<RecentlyProjectInfo>();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return new List<RecentlyProjectInfo>();
        }

        private static void save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                // list is non-null here because Add read RecentlyProjectInfoList before calling
                // save.
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(list, Formatting.Indented));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}

namespace kkGameShare.model
{
    /// <summary>
    /// rid is used as a folder name and as the suffix of control names, so it must be a plain name.
    /// </summary>
    public class GameInfo
    {
        public string rid { get; set; }  //URL 地址获得
        public string gid { get; set; }  //URL 地址获得
        public string name { get; set; } //文件元数据获得
        public string pic { get; set; } //文件元数据获得
        /// <summary>
        /// Values here are kept as text; gamesize and packsize must parse as long for formatSize.
        /// </summary>
        public string gametype { get; set; } //Isogame运行类型  0运行仿真器 1运行游戏
        public string gamesize { get; set; } //游戏大小 
        public string packsize { get; set; } //压缩包大小 
        public string exe { get; set; }  //程序启动路径
        public string rootdir { get; set; } //游戏目录
        public string downdir { get; set; }// 下载文件路径
        public int exporttype { get; set; } //导出方法 0.删除 1.保存
        public string resUrl { get; set; }
    }
}

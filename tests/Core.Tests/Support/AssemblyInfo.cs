using Xunit;

// 設定、券商 API 替代品與 GlobalData 都是整個程序共用的單例，測試一次只跑一個。
[assembly: CollectionBehavior(DisableTestParallelization = true)]

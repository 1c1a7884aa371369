namespace Cool
{
    /// <summary>
    /// 客户端网络：大厅连接与战斗服连接
    /// </summary>
    public class NetWork
    {
        public void SendToLobby(object msg)
        {
        }

        public void SendToFightServer(object msg)
        {
        }

        public void ConnectFightSever(string ip, int port)
        {
        }

        public void CloseFightConnection()
        {
        }

        public void ClearFightServerProtocols()
        {
        }
    }
}

/*
 * A pair of plain string properties, GameName and GameFile, each backed by its own private field.
 */
namespace GameCenter
{
    class GameInfo
    {
        private string gameName;
        private string gameFile;
        public string GameName
        {
            get { return gameName; }
            set { gameName = value; }
        }
        public string GameFile
        {
            get { return gameFile; }
            set { gameFile = value; }
        }
    }
}

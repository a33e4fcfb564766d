using System.Collections.Generic;

namespace csExtensions
{
    internal static class _String
    {
        #region Listen
        /// <summary>
        /// Liefert eine neue Liste mit allen Einträgen in Großbuchstaben
        /// </summary>
        /// <param name="_List"></param>
        /// <returns></returns>
        internal static List<string> dtToUpper(List<string> _List)
        {
            List<string> _Ret = new List<string>();
            foreach (string _s in _List)
            {
                _Ret.Add(_s.ToUpper());
            }
            return _Ret;
        }
        #endregion
    }
}

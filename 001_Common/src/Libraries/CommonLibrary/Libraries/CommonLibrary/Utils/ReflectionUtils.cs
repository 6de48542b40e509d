namespace CommonLibrary.Utils
{
    public static class ReflectionUtils
    {
        /// <summary>
        /// 객체의 속성 값을 이름으로 읽습니다.
        /// </summary>
        public static T GetPropValue<T>(object obj, string propName)
        {
            return (T)obj.GetType().GetProperty(propName).GetValue(obj, null);
        }
    }
}

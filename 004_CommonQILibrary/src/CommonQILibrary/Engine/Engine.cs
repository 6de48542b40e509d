/*
 * Declares internal delegate shapes whose ref parameter lets a callee write back into the caller's
 * variable. It also declares enums naming Gage RnR study elements and options, and plain value
 * structs for histogram bins, operator measurements and chosen column names.
 */
using QIEngineWrapper;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonQILibrary
{
    #region Delegate
    delegate void SetMethodHandler<T1, T2, T3, T4>(T1 p1, T2 p2, T3 p3, ref T4 p4);
    delegate void SetMethodHandler<T1, T2, T3, T4, T5>(T1 p1, T2 p2, T3 p3, ref T4 p4, T5 p5);
    /// <summary>
    /// This has the same generic arity as the five-parameter SetMethodHandler, so moving ref to the
    /// last argument needs a separate name.
    /// </summary>
    delegate void SetMethodLastRefHandler<T1, T2, T3, T4, T5>(T1 p1, T2 p2, T3 p3, T4 p4, ref T5 p5);
    delegate void SetMethodHandler<T1, T2, T3, T4, T5, T6>(T1 p1, T2 p2, T3 p3, T4 p4, ref T5 p5, T6 p6);
    delegate TResult GetMethodHanler<T1, T2, T3, T4, TResult>(T1 parameter1, T2 parameter2, T3 parameter3, ref T4 patameter4);
    #endregion

    #region Enum
    public enum GageRnRStudyElementType
    {
        partNumbers,
        operators,
        measurementData
    }
    public enum GageRnRStudyOptionElementType
    {
        title,
        studyVariation,
        removeInteraction,
        tolerance
    }
    #endregion

    #region Struct
    public struct HistoBin
    {
        public double binSize;
        public double binMax;
        public double binMin;
        public double binNumber;
    }
    /// <summary>
    /// Copying this struct copies the measurements reference, so every copy shares one list.
    /// </summary>
    public struct OperatorInfo
    {
        public string op;
        public string partNumber;
        public IList<double> measurements;
    }
    public struct UserInputColumn
    {
        public string partNumbers;
        public string operators;
        public string measurementData;
    }
    #endregion
}

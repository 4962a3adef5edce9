/*
 * Declares callback signatures that pass the raising ComplexItem, ComplexInput, ComplexJson or
 * plain object to handlers as sender.
 */
using System;

namespace Common.Complex
{
    /// <summary>
    /// 物件資訊的處理-事件
    /// </summary>
    /// <param name="sender"></param>
    public delegate void ItemEventHandler(ComplexItem sender);


    public delegate void InputEventHandler(ComplexInput sender);
    public delegate void JsonEventHandler(ComplexJson sender);



    public delegate void EventHandler(object sender);
}

/*
 * Contract for receiving a game event id with two untyped parameters.
 */
using System;
//游戏事件接口
public interface EventHandler{
    void HandleEventMsg(EM_GAMEEVENT EventId , object Parameter1 , object Parameter2);
}

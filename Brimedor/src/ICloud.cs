/*
 * Contract for cloud key-value string storage, where reads return their data through a callback.
 */
using System;

public interface ICloud
{
    void Init();
    void SetString(string key, string data);
    void GetString(string key, Action<string> onLoaded);
}

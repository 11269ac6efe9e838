/*
 * Contract for objects that reload their data from nested string lists.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IConfig
{
    void resetData(List<List<string>> data);
}

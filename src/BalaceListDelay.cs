/*
 * Interface for setting, counting and reading float delay values by list index.
 */
using UnityEngine;

public interface BalaceListDelay
{
    void setBalanceDelay(int index,float delay);
    int getListCount();
    float gatListValue(int index);
}

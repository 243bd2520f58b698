/*
 * Serializable pair of an item name and a budget, printed as "[Item, Budget]".
 */
using UnityEngine;

[System.Serializable]
public class BudgetItem
{
  public float Budget;
  public string Item;

  public override string ToString() => "[" + this.Item + ", " + this.Budget + "]";
}

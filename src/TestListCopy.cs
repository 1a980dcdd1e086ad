/*
 * Fills a list with four testData entries, copies each element with MemberwiseClone, changes the
 * copy's third entry and logs the original to show its values are unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestListCopy : MonoBehaviour
{
    List<testData> list = new List<testData>();
    // Start is called before the first frame update
    void Start()
    {
        list.Add(new testData("aaa", 1));
        list.Add(new testData("bbb", 2));
        list.Add(new testData("ccc", 3));
        list.Add(new testData("ddd", 4));

        var newData = testData.deepCopy(list);
        // Index 2 is the "ccc" entry; the logged original still shows num 3.
        newData[2].num = 30;

        for (int a = 0; a < list.Count; a++)
        {
            Debug.Log("리스트 확인"+list[a].ToString());
        }
    }
    public class testData
    {
        public string name;
        public int num;
        public testData(string iname ,int inum)
        {
            name = iname;
            num = inum;
        }
        public override string ToString()
        {
            return "name : " + name +" num : "+num;
        }

        public static List<testData> deepCopy(List<testData> list)
        {
            // Capacity is preset to the source count.
            List<testData> newList = new List<testData>(list.Count);
            for (int a = 0; a < list.Count; a++)
            {
                // MemberwiseClone is shallow: num is copied by value while the name string
                // reference is shared, which is harmless because strings are immutable.
                newList.Add((testData)list[a].MemberwiseClone());
            }
            return newList;
        }
    }
}

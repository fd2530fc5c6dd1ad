/*
 * Response shape listing available models, each with a name, a model string and an integer type,
 * next to an info text. The result list is null until assigned.
 */
using System.Collections.Generic;

namespace SoltaRix.Models
{
    public class ModelContent
    {
        public string name
        {
            get;
            set;
        }
        public string model
        {
            get;
            set;
        }
        public int type
        {
            get;
            set;
        }
    }

    public class GetSTRModelResp
    {
        public List<ModelContent> result
        {
            get;
            set;
        }
        public string info
        {
            get;
            set;
        }
    }
}

namespace Core.PELRATOR
{
    //----------------------------------------------------------------------------------------------
    // PELRATOR
    public struct ModifyParam
    {
        /// <summary>
        /// Fields set to be applied to an order; PELRATOR's delegates pass these same three values.
        /// </summary>
        public double Price { get; set; }

        public double TriggerPrice { get; set; }

        public int Quantity { get; set; }
    }
}

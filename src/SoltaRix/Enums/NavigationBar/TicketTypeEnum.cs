namespace SoltaRix.Enums.NavigationBar
{
    /// <summary>
    /// Type of certificate
    /// </summary>
    public enum TicketTypeEnum
    {
        /// <summary>
        ///  Automatic recognition of bill type
        /// </summary>
        Automatic,

        /// <summary>
        /// Professional receipt
        /// </summary>
        Receipt_Pro,

        /// <summary>
        /// Common receipt
        /// </summary>
        Receipt_Normal,

        /// <summary>
/// Ticket System
        /// </summary>
        TrainTicket,

        /// <summary>
        /// Taxi Invoice
        /// </summary>
        CarReceipt_Normal,

        /// <summary>
        /// Higher Electronic ticket
        /// </summary>
        HD_EType,

        /// <summary>
        /// The electronic receipt
        /// </summary>
        Receipt_EType,

        /// <summary>
        /// Remembin Machine receipt
        /// </summary>
        ReMingBiRecog,

        /// <summary>
        /// ID Card
        /// </summary>
        IDCard = 1000,

        /// <summary>
        /// Passport
        /// </summary>
        Passport,

        /// <summary>
        /// The new Template
        /// </summary>
        NewTemplate
    } 
}

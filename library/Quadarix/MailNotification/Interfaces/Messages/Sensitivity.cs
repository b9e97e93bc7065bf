/*
 * Sensitivity levels numbered from one, so the default value zero matches no named member.
 */
namespace Quadarix.MailNotification.Interfaces.Messages {
    
    
    public enum Sensitivity {
        
        Normal = 1,
        
        Personal = 2,
        
        Private = 3,
        
        Confidential = 4,
    }
}

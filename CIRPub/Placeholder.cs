namespace CIRPub { }
